/*
 * Keeps one shared instance that survives scene loads, picks a language name from the system
 * language half a second after start and saves it in PlayerPrefs under "language_prefs", and loads
 * a JSON file of key/value pairs from StreamingAssets into a dictionary that GetLocalizedValue
 * reads. LoadLocalizedText must run before any lookup, since the dictionary is created there.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LocalizationManager : MonoBehaviour
{
    public static LocalizationManager instance;
    private Dictionary<string, string> localizedText;
    private bool isReady = false;
    private string language;
    private string missingTextString = "Localized text not found";

    /// <summary>
    /// The first instance becomes the shared one, and a later copy destroys its own object.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        // SetLanguage is invoked by name, half a second after Start.
        Invoke("SetLanguage", 0.5f);
    }

    /// <summary>
    /// Only Portuguese maps to "brazilian"; every other system language, Chinese Simplified
    /// included, gives "english".
    /// </summary>
    public void SetLanguage()
    {
        if (Application.systemLanguage == SystemLanguage.English)
        {
            language = "english";
        }
        else if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            language = "brazilian";
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            language = "english";
        }
        else
        {
            language = "english";
        }

        PlayerPrefs.SetString("language_prefs", language);
    }

    public void LoadLocalizedText(string fileName)
    {
        // A new dictionary is made on each call, so loading a second file drops the first file's
        // entries; Add throws if the file repeats a key.
        localizedText = new Dictionary<string, string>();
        string filePath = Path.Combine(Application.streamingAssetsPath, fileName);

        if (File.Exists(filePath))
        {
            string dataAsJson = File.ReadAllText(filePath);
            LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(dataAsJson);

            for (int i = 0; i < loadedData.items.Length; i++)
            {
                localizedText.Add(loadedData.items[i].key, loadedData.items[i].value);
            }

            Debug.Log("Data loaded, dictionary contains: " + localizedText.Count + " entries");
        }
        else
        {
            Debug.LogError("Cannot find file!");
        }

        // Set even when the file is missing, so it marks that loading ran, not that any text
        // exists.
        isReady = true;
    }

    /// <summary>
    /// An unknown key returns missingTextString instead of throwing.
    /// </summary>
    public string GetLocalizedValue(string key)
    {
        string result = missingTextString;
        if (localizedText.ContainsKey(key))
        {
            result = localizedText[key];
        }

        return result;
    }

    public bool GetIsReady()
    {
        return isReady;
    }
}
