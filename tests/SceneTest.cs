using System;
using System.IO;
using System.Linq;
using GameStart;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from the host's reset with a fresh data folder and the start's scene switched on.
/// A test fails if the engine logged an exception from the game's code.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString("N"));
    protected Scene scene;
    protected UiControl Ui => scene.Ui;
    protected string SaveFile => Path.Combine(Host.DataPath, "GameFile.json");
    protected Game_Status Saved => JsonUtility.FromJson<Game_Status>(File.ReadAllText(SaveFile));

    protected SceneTest()
    {
        Host.EchoLog = false;
        Host.DataPath = Path.Combine(folder, "data");
        Start();
    }

    /// <summary>A start of the app: the world and the game's statics reset, the saved file kept.</summary>
    protected void Start()
    {
        Scene.Restart();
        scene = new Scene().Activate();
    }

    public void Dispose()
    {
        Assert.DoesNotContain(Host.Log, line => line.StartsWith("Error: Exception"));
        Directory.Delete(folder, true);
    }

    /// <summary>Presses a button as the scene's button does, and runs frames until its animation has run the action.</summary>
    protected void Press(Action<Transform> handler)
    {
        handler(scene.Button);
        Assert.True(Scene.StepUntil(() => scene.Button.localScale == Vector3.one, 60));
    }

    protected void Tap() => Scene.Tap(Scene.ScreenCenter);

    protected void Play()
    {
        Press(Ui.UI5Title_Start_GameButton);
        Host.Step();
    }

    /// <summary>Puts the hero in the gap just below the death line, as a fall would.</summary>
    protected void Fall()
    {
        scene.Hero.transform.position = new Vector3(33, HeroMove.ReWrod_PointY + 0.5f, 0);
        Host.Step();
    }

    protected static int Count(string line) => Host.Log.Count(l => l == line);
}
