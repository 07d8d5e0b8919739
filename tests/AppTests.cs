/*
 * Checks three app scripts through the harness: QuitScript quits on Escape, a QuitController keeps
 * Escape in a later scene from quitting and shows its message instead, and Logger shows only the
 * last five lines logged while it is enabled.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AppTests : Harness
{
    [Fact]
    public void AppEscapeQuits()
    {
        Make<QuitScript>("quit");
        EngineHost.Step();
        Assert.False(Application.hasQuit);
        Input.Press(KeyCode.Escape);
        EngineHost.Step();
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void AppQuitControllerCancelsQuitInLaterScenes()
    {
        GameObject message = Obj("message", false);
        QuitController controller = Make<QuitController>("controller", c => c.message = message);
        // The message starts inactive under the controller, and both exist before the first step
        // and the menu load.
        message.transform.SetParent(controller.transform);
        EngineHost.Step();
        EngineHost.RegisterScene("menu", 1, () => new GameObject("quit").AddComponent<QuitScript>());
        EngineHost.LoadScene("menu");
        Input.Press(KeyCode.Escape);
        EngineHost.Run(0.1f);

        Assert.False(Application.hasQuit);
        Assert.True(message.activeSelf);
    }

    [Fact]
    public void AppLoggerShowsLastFiveLines()
    {
        Logger logger = Make<Logger>("log");
        for (int i = 0; i < 7; i++) Debug.Log("line" + i);
        logger.enabled = false;
        Debug.Log("hidden");
        logger.enabled = true;
        EngineHost.Step();

        Assert.Equal(Enumerable.Range(2, 5).Select(i => "0 - line" + i), GUILayout.labels);
    }
}
