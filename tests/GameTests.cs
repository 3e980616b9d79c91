using UnityEngine;
using Xunit;

// The engine's stand-in keeps one static scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds what it needs with the start's Host, as the start does, and steps frames of a
/// sixteenth of a second through the engine's stand-in.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        Engine.Reset();
        Host.AddResources();
    }

    private static void Frame()
    {
        Host.Run(Host.FrameTime);
    }

    [Fact]
    public void LevelTimerShowsWholeSecondsAndStopsWhilePaused()
    {
        GameObject timer = new GameObject("Timer");
        timer.AddComponent<GUIText>();
        timer.AddComponent<LevelTimer>();
        Host.Run(1.5f);
        Assert.Equal("1", timer.guiText.text);
        GameInfo.Instance.PauseGame(true);
        Host.Run(1);
        Assert.Equal("1", timer.guiText.text);
        GameInfo.Instance.PauseGame(false);
        Host.Run(0.5f);
        Assert.Equal("2", timer.guiText.text);
    }
}
