using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene and a saves folder of its own.</summary>
public abstract class Harness : IDisposable
{
    protected readonly string saves = Path.Combine(Path.GetTempPath(), "shooter-tests", Guid.NewGuid().ToString("N"));

    protected Harness() { EngineHost.Reset(saves); }

    public void Dispose() { if (Directory.Exists(saves)) Directory.Delete(saves, true); }

    /// <summary>A scene object with a script, its fields set before it wakes.</summary>
    protected static T Make<T>(string name, Action<T> setup = null, Transform parent = null) where T : MonoBehaviour
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent);
        T script = go.AddComponent<T>();
        setup?.Invoke(script);
        go.SetActive(true);
        return script;
    }

    protected static GameObject Obj(string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        return go;
    }

    internal static TextMesh Text(string name, string text = "")
    {
        TextMesh t = new GameObject(name).AddComponent<TextMesh>();
        t.text = text;
        return t;
    }
}
