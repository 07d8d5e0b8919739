// Stand-in for Easy Save 2. Save, Load and Exists only: one text file per name under
// Application.persistentDataPath holding the value as invariant-culture text, so saves outlive a
// restart. Loading a missing file throws, as the library does.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class ES2
{
    public static void Save<T>(T value, string file)
    {
        string path = PathOf(file);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, Convert.ToString(value, CultureInfo.InvariantCulture));
    }

    public static T Load<T>(string file)
    {
        return (T)Convert.ChangeType(File.ReadAllText(PathOf(file)), typeof(T), CultureInfo.InvariantCulture);
    }

    public static bool Exists(string file)
    {
        return File.Exists(PathOf(file));
    }

    static string PathOf(string file)
    {
        return Path.Combine(Application.persistentDataPath, file);
    }
}
