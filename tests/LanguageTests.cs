/*
 * Checks how the game's language is chosen and applied. The UI culture sets the language
 * preference, and a LocalizationManager reads a key/value table from streaming assets and keeps
 * answering after the scene reloads. Message and panel components show English or Portuguese text
 * according to the stored "language_prefs" value. Each test changes process-wide state (the UI
 * culture, streamingAssetsPath or PlayerPrefs), and the first two put the culture or path back in
 * a finally block so later tests start from the usual values.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LanguageTests : Harness
{
    /// <summary>
    /// The text GetLocalizedValue is expected to give for a key the loaded table lacks, or for any
    /// key once a load has failed.
    /// </summary>
    const string Missing = "Localized text not found";

    /// <summary>
    /// Only pt-BR leads to "brazilian"; every other culture here, including zh-CN and fr-FR, falls
    /// back to "english".
    /// </summary>
    [Theory]
    [InlineData("pt-BR", "brazilian")]
    [InlineData("en-US", "english")]
    [InlineData("zh-CN", "english")]
    [InlineData("fr-FR", "english")]
    public void LanguageFollowsSystemLanguage(string culture, string expected)
    {
        // CurrentUICulture is shared by the whole process, so it is saved here and restored in the
        // finally block even if an assertion throws.
        CultureInfo was = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        try
        {
            Make<LocalizationManager>("Localization");
            // Running 0.6 seconds gives the manager's startup time to write the preference before
            // it is read.
            EngineHost.Run(0.6f);
            Assert.Equal(expected, PlayerPrefs.GetString("language_prefs"));
        }
        finally { CultureInfo.CurrentUICulture = was; }
    }

    [Fact]
    public void LanguageTableAnswersByKeyAndOutlivesSceneLoads()
    {
        string was = Application.streamingAssetsPath;
        Application.streamingAssetsPath = Path.Combine(saves, "StreamingAssets");
        try
        {
            Directory.CreateDirectory(Application.streamingAssetsPath);
            File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "pt.json"),
                "{\"items\":[{\"key\":\"play\",\"value\":\"JOGAR\"},{\"key\":\"quit\",\"value\":\"SAIR\"}]}");
            LocalizationManager made = null;
            // The factory runs on every load of "menu", so made always holds the newest
            // LocalizationManager, or null once that one has been destroyed.
            EngineHost.RegisterScene("menu", 1, () => made = new GameObject("Localization").AddComponent<LocalizationManager>());
            EngineHost.LoadScene("menu");
            LocalizationManager first = made;
            first.LoadLocalizedText("pt.json");
            // The second load builds another manager; after one step it is gone (made becomes
            // null) while the first stays as LocalizationManager.instance, so only one copy
            // survives.
            EngineHost.LoadScene("menu");
            EngineHost.Step();

            Assert.True(made == null);
            Assert.Same(first, LocalizationManager.instance);
            // "help" is not in pt.json, so the third value must be the Missing text.
            Assert.Equal(new[] { "JOGAR", "SAIR", Missing }, new[] { "play", "quit", "help" }.Select(first.GetLocalizedValue));
            // Loading a file that does not exist empties the table: "play", which answered "JOGAR"
            // before, now gives Missing.
            first.LoadLocalizedText("none.json");
            Assert.Equal(Missing, first.GetLocalizedValue("play"));
        }
        finally { Application.streamingAssetsPath = was; }
    }

    /// <summary>
    /// EN and PT list each message's text, a space and its font size, joined by "|" in the same
    /// order as the texts array, so one string comparison checks every component.
    /// </summary>
    const string EN = "BEGIN MISSION 180|GOOD LUCK, COMMANDER. 0|ALIEN COMMANDER INBOUND. 70|NEW ENEMIES INBOUND 76|PRESS ESC TO RETURN 0|WARNING! 0";
    const string PT = "INICIAR COMBATE 160|BOA SORTE, COMANDANTE. 0|COMANDANTE ALIEN A CAMINHO 65|NOVOS INIMIGOS SE APROXIMAM 68|ESC  PARA  RETORNAR 0|CUIDADO! 0";

    static TextMesh Shown<T>() where T : MonoBehaviour
    {
        return Make<T>(typeof(T).Name, s => s.gameObject.AddComponent<TextMesh>()).GetComponent<TextMesh>();
    }

    [Theory]
    [InlineData("english", false)]
    [InlineData("brazilian", true)]
    [InlineData(null, false)]
    public void LanguageTextsFollowLanguagePrefs(string language, bool pt)
    {
        // With null the preference is never set, and the English texts are expected.
        if (language != null) PlayerPrefs.SetString("language_prefs", language);
        TextMesh[] texts = { Shown<ChangeBeginMessage>(), Shown<ChangeGoodLuckMessage>(), Shown<ChangeInboundMessage>(),
            Shown<ChangeInboundMessageEndless>(), Shown<ChangePauseMenuText>(), Shown<ChangeWarningMessage>() };
        // Each object starts in the state it must leave: the English ones start active when
        // Portuguese is expected, and the reverse, so the controllers must switch every one of
        // them.
        GameObject[] en = { Obj("en", pt), Obj("en", pt) }, br = { Obj("pt", !pt), Obj("pt", !pt) };
        Make<ControllerLocalization>("c", c => { c.gameObjectsInEnglish = new[] { en[0] }; c.gameObjectsInPortuguese = new[] { br[0] }; });
        Make<GameOverLocalization>("g", g => { g.gameObjectsInEnglish = new[] { en[1] }; g.gameObjectsInPortuguese = new[] { br[1] }; });
        EngineHost.Step();

        Assert.Equal(pt ? PT : EN, string.Join("|", texts.Select(t => t.text + " " + t.fontSize)));
        Assert.All(en, o => Assert.Equal(!pt, o.activeSelf));
        Assert.All(br, o => Assert.Equal(pt, o.activeSelf));
    }
}
