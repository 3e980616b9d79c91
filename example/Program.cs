// The start: plays the game through the engine's stand-in with scripted input and prints what a
// player would see, a line each time it changes. Every value printed comes from the scripts in src/.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Game seconds seen so far. Look adds FrameTime for every frame, including frames that load a
    /// level, so the first printed time is 0.06s.
    /// </summary>
    private static float clock;
    /// <summary>
    /// The last value of each sight, by label. A label not yet stored reads as null, so a sight
    /// that starts out null prints nothing until it first shows.
    /// </summary>
    private static readonly Dictionary<string, string> seen = new Dictionary<string, string>();

    /// <summary>
    /// Each sight returns the text a player would see, or null when nothing shows. Look prints a
    /// sight only when its value changes, in this order within a frame.
    /// </summary>
    private static readonly (string, Func<string>)[] sights =
    {
        ("level", () => Application.loadedLevelName),
        ("link", () => GameObject.Find("Link")?.guiText.material.name),
        ("url opened", () => Application.openedURL),
        ("saved", () => string.Format("UnlockedLevels {0}, OrbsLevel1 {1}, OrbsLevel2 {2}", PlayerPrefs.GetInt("UnlockedLevels", 1),
            PlayerPrefs.GetInt("OrbsLevel1", 0), PlayerPrefs.GetInt("OrbsLevel2", 0))),
        ("title", () => Shown("LevelNameGUI(Clone)")),
        ("orbs", () => Shown("Orbs GUI(Clone)")),
        ("time", () => Shown("Timer")),
        ("text", () => Shown("Hint")),
        ("level starts", () => GameObject.Find("GameInfo")?.GetComponent<GameInfo>() is GameInfo info
            ? info.TimesLevelStarted + ", spawn at " + info.SpawnPos : null),
        ("finish menu", () => Shown("Jump") == null ? null : "Reset | Jump | Exit"),
        ("sound", () => GameObject.Find("InterfaceSound")?.GetComponent<AudioSource>() is AudioSource sound && sound.isPlaying
            ? sound.clip.name : null),
        ("wall counter", () => Shown("Wall Counter")),
        ("last wall", () => GameObject.Find("LastWallExploding(Clone)") ? "broken" : null),
        ("stars", () => GameObject.Find("StarsFusingEffect(Clone)")?.transform.position.ToString()),
        ("completed screen", () => GameObject.Find("CompletedScreen(Clone)") ? "shown" : null),
        ("quit", () => Application.quitCalled ? "yes" : null),
    };

    /// <summary>
    /// The resources and levels must be registered first: LoadLevel by name looks up the level's
    /// index, and a name not found gives -1, which Step treats as no load.
    /// </summary>
    public static void Main()
    {
        Host.AddResources();
        Host.AddLevels();
        // A save left by an earlier play, for R to clear.
        PlayerPrefs.SetInt("UnlockedLevels", 2);

        // This only records the level. The level is built at the end of the first frame of the
        // next Walk.
        Application.LoadLevel("MainScreen");
        Walk(0, 0.25f);
        // (150, 120) lies inside the Link's pixel inset, which spans x 100 to 300 and y 100 to
        // 140.
        Input.mousePosition = new Vector3(150, 120, 0);
        Walk(0, 0.25f);
        Press("click", () => Input.mouseButtonsDown.Add(0));
        Press("R", () => Input.keysDown.Add(KeyCode.R));

        // No script here picks a level, so the host opens the first.
        Application.LoadLevel("Level 1 - Meadow");
        // With the default speed of 5, each second at axis 1 asks the controller for 5 units, so
        // Walk(1, 2) asks for 10.
        Walk(0, 2);
        Walk(1, 2);
        Walk(-1, 3);
        Walk(1, 3);
        Walk(0, 2.5f);
        Press("Jump", () => Input.buttonsDown.Add("Jump"));
        Walk(0, 0.5f);

        Walk(0, 2);
        Walk(1, 3);
        Walk(0, 7);

        // The completed screen's own script is not among the scripts; it leaves as the finish menu's Exit does.
        GameInfo.Instance.EndLevel();
        Application.LoadLevel("MainScreen");
        Walk(0, 0.25f);
        Press("Exit", () => Input.buttonsDown.Add("Exit"));
    }

    private static void Walk(float axis, float seconds)
    {
        // The axis stays set after the walk ends, so later Press frames keep it.
        Input.axes["Horizontal"] = axis;
        // Run rounds the time to whole frames: for example, 0.25s gives 4 frames and 2.5s gives
        // 40.
        Host.Run(seconds, Look);
    }

    private static void Press(string what, Action press)
    {
        // The clock printed here is the time before the press frame is stepped.
        Console.WriteLine("{0,6:F2}s press {1}", clock, what);
        press();
        // Step clears every press at the end of the frame, so a press lasts exactly one frame.
        Host.Run(Host.FrameTime, Look);
    }

    private static void Look(bool loadedLevel)
    {
        clock += Host.FrameTime;
        // A frame that loads a level is skipped, because the new objects have not run Start yet.
        // For example, the counter's text would still be visible before CounterScript hides it.
        if (loadedLevel)
            return;
        foreach ((string label, Func<string> see) in sights)
        {
            string now = see();
            seen.TryGetValue(label, out string before);
            if (now != before)
                Console.WriteLine("{0,6:F2}s {1}: {2}", clock, label, now ?? "-");
            seen[label] = now;
        }
    }

    private static string Shown(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
            return null;
        Color color = go.guiText ? go.guiText.material.color : go.renderer.material.color;
        string text = go.guiText ? go.guiText.text : go.GetComponent<TextMesh>().text;
        // Text shows only while its alpha is above 0. Line breaks become " | " so the text fits on
        // one printed line.
        return color.a > 0 ? text?.Replace("\n", " | ") : null;
    }
}
