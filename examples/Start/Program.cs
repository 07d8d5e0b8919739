// Plays the engine's part for the game's first scene: builds it, runs frames until the splash asks
// for the menu, then prints what the start-up left behind. Saves go under a folder of the example's
// own, so a second run shows them kept rather than seeded again.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static int Main()
    {
        string saves = Path.Combine(AppContext.BaseDirectory, "saves");
        EngineHost.Reset(saves);
        bool firstRun = !File.Exists(Path.Combine(saves, "PlayerPrefs.txt"));

        EngineHost.RegisterScene("splash", 0, () =>
        {
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            new GameObject("LocalizationManager").AddComponent<LocalizationManager>();
            SplashscreenControllerAndAnimation splash = new GameObject("Splashscreen").AddComponent<SplashscreenControllerAndAnimation>();
            splash.companyLogo = Placeholder("Company Logo", false);
            splash.companyName = Placeholder("Company Name", false);
            splash.transition = Placeholder("Transition", true);
            splash.cache = Placeholder("Cache", false);
            splash.waitForSecondsAmount = 0.3f;
            splash.logoResizeAmount = 0.8f;
        });
        EngineHost.RegisterScene("menu", 1, () => { });

        Console.WriteLine(firstRun ? "First run: the start-up seeds the saves." : "Saves found in " + saves + ": they are kept.");
        EngineHost.LoadScene("splash");
        string shown = null;
        EngineHost.RunUntil(() =>
        {
            string scene = SceneManager.GetActiveScene().name;
            if (scene != shown) Console.WriteLine("t=" + Time.time.ToString("F1") + "s scene=" + (shown = scene));
            return scene == "menu";
        }, 20);

        Console.WriteLine("Active scene: " + SceneManager.GetActiveScene().name + " after " + Time.time.ToString("F2") + " s");
        foreach (string key in new[] { "language_prefs" }) Console.WriteLine(key + " = " + PlayerPrefs.GetString(key));
        foreach (string key in new[] { "PlayerPrefs_Music", "PlayerPrefs_SoundFx", "PlayerPrefs_AutoAttack", "isFirstGame" })
            Console.WriteLine(key + " = " + PlayerPrefs.GetInt(key));
        Console.WriteLine("Save files:");
        foreach (string file in Directory.GetFiles(saves, "*.txt").Select(Path.GetFileName).Where(f => f != "PlayerPrefs.txt").OrderBy(f => f))
            Console.WriteLine("  " + file + " = " + ES2.Load<int>(file));
        return 0;
    }

    /// <summary>Blank art: an object with an empty sprite.</summary>
    static GameObject Placeholder(string name, bool active)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite();
        go.SetActive(active);
        return go;
    }
}
