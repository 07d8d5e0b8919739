/// <summary>
/// Layout of a localization JSON file: an items array of key and value pairs.
/// </summary>
[System.Serializable]
public class LocalizationData
{
    public LocalizationItem[] items;
}

[System.Serializable]
public class LocalizationItem
{
    public string key;
    public string value;
}
