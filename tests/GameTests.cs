using System.Collections.Generic;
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
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from an empty scene. Reset
    /// also drops the resources, so they are registered again after it. The levels are left for
    /// each test to add.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        Host.AddResources();
    }

    /// <summary>
    /// Host.Run rounds 0.0625 / 0.0625 to exactly one frame.
    /// </summary>
    private static void Frame()
    {
        Host.Run(Host.FrameTime);
    }

    /// <summary>
    /// With CharacterMovement's speed of 5, each frame at axis 1 moves the player 5 × 0.0625 =
    /// 0.3125, so Walk(1, 0.5f) is 8 frames and 2.5 units. The axis is set back to 0 afterwards
    /// because Engine.Step leaves axes as they are.
    /// </summary>
    private static void Walk(float axis, float seconds)
    {
        Input.axes["Horizontal"] = axis;
        Host.Run(seconds);
        Input.axes["Horizontal"] = 0;
    }

    /// <summary>
    /// Loads a level of the given name that build makes, and runs the frame that loads it.
    /// </summary>
    private static void Load(string name, System.Action build)
    {
        // AddLevel appends, and loading by name takes the first level with that name, so the new
        // level is the one loaded only if no earlier level shares its name. The load happens at
        // the end of this frame, so the built objects start in the next one.
        Engine.AddLevel(name, build);
        Application.LoadLevel(name);
        Frame();
    }

    [Fact]
    public void ExitQuitsAndRDeletesTheSavedProgress()
    {
        // Reset cleared the levels, so AddLevels gives MainScreen, whose Link carries the
        // ExitScript, the index 0.
        Host.AddLevels();
        Application.LoadLevel("MainScreen");
        Frame();
        PlayerPrefs.SetInt("UnlockedLevels", 3);
        Input.keysDown.Add(KeyCode.R);
        Frame();
        // GetInt returns its default of 1 here only if the value saved as 3 is gone.
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevels", 1));
        Assert.False(Application.quitCalled);
        Input.buttonsDown.Add("Exit");
        Frame();
        Assert.True(Application.quitCalled);
    }

    /// <summary>
    /// Records each FadingScript hook with its ratio, so a test can check both their order and
    /// their values.
    /// </summary>
    private class FadeRecorder : FadingScript
    {
        public readonly List<string> calls = new List<string>();
        protected override void OnFadingIn(float ratio) { calls.Add("in " + ratio); }
        protected override void OnVisible(float ratio) { calls.Add("visible " + ratio); }
        protected override void OnFadingOut(float ratio) { calls.Add("out " + ratio); }
        protected override void OnFadedOut() { calls.Add("faded out"); }
    }

    [Fact]
    public void FadingCallsItsHooksInOrderWithTheirRatiosAndRepeatsFadedOut()
    {
        FadeRecorder fade = new GameObject().AddComponent<FadeRecorder>();
        // Each phase lasts an eighth of a second, which is two frames, so the ratios step by 0.5.
        // Run(0.4375f) steps seven frames, and the expected list has the fading-out ratio going
        // past 1 to 1.5 and faded out coming twice.
        fade.fadeInTime = fade.visibleTime = fade.fadeOutTime = 0.125f;
        Host.Run(0.4375f);
        Assert.Equal(new[] { "in 0.5", "in 1", "visible 0.5", "visible 1", "out 0.5", "out 1", "faded out", "out 1.5", "faded out" }, fade.calls);
    }

    [Fact]
    public void FadingTextFadesInOnEntryAndDriftsAlongThePlayersDirectionExceptWhilePaused()
    {
        // The player, the hint text and the trigger all stand at x 0, so the boxes overlap in the
        // first frame. EnterTriggers sends OnTriggerEnter before that frame's Start.
        Host.Player(0);
        GameObject text = Host.Text("Hint", "Collect every orb");
        FadingTextScript fading = Host.Trigger("Hint Trigger", 0).AddComponent<FadingTextScript>();
        fading.textToFade = text;
        fading.fadingTime = fading.visibleTime = 0.25f;
        // Two frames walking left give the player direction -1. The expected alpha of 0.5 is two
        // frames of 0.0625 against the 0.25 s fading time.
        Walk(-1, 0.125f);
        Assert.False(fading.renderer.enabled);
        Assert.Equal(0.5f, text.renderer.material.color.a);
        Assert.Equal(-0.875f, text.transform.position.x);

        GameInfo.Instance.PauseGame(true);
        // A whole second while paused must leave both the alpha and the drift where they were.
        Host.Run(1);
        Assert.Equal(0.5f, text.renderer.material.color.a);
        Assert.Equal(-0.875f, text.transform.position.x);

        GameInfo.Instance.PauseGame(false);
        Host.Run(1);
        Assert.True(text.renderer.material.color.a <= 0);
    }

    /// <summary>
    /// Level 3 with an orb under the player and the finish two units to the right; level 4 follows.
    /// </summary>
    private static GameObject LoadCavesAndReachTheFinish(float waitFirst = 0)
    {
        // MainScreen and Level 4 give the menu's Exit and Jump a level to load. MainScreen takes
        // index 0, Level 3 index 1 and Level 4 index 2.
        Engine.AddLevel("MainScreen", () => { });
        Load("Level 3 - Caves", () =>
        {
            Host.Player(0);
            Host.MainCamera();
            // The orb under the player is entered in the first frame after the load, before
            // CharacterMovement's Start. Its Destroy waits until the end of the frame, so Start
            // still counts it: one orb in the level and one collected.
            Host.Trigger("Orb", 0);
            Host.Finish(2);
        });
        Engine.AddLevel("Level 4 - Next", () => { });
        Host.Run(waitFirst);
        // Unit-wide boxes overlap when the gap is under 1, so the player must get past x 1 to
        // enter the finish at 2. It stands at 1.25 after four frames, and the fifth frame's
        // EnterTriggers, which runs before any movement, sends the entry.
        Walk(1, 0.5f);
        return GameObject.Find("Finish");
    }

    [Fact]
    public void FinishShowsTheMenuSavesProgressByTheSceneNameAndTakesTheCamera()
    {
        LoadCavesAndReachTheFinish();
        Assert.NotNull(GameObject.Find("Finish UI(Clone)"));
        // For a scene named Level 3, the expected unlocked count is 4 and the orbs are stored
        // under OrbsLevel3.
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevels", 1));
        Assert.Equal(1, PlayerPrefs.GetInt("OrbsLevel3", 0));
        // The stub's orthographicSize starts at 5, so a smaller value shows it moving toward the
        // finish's targetSize of 3.
        Assert.Null(Camera.main.GetComponent<CamScript>());
        Assert.True(Camera.main.orthographicSize < 5);
    }

    [Fact]
    public void FinishNeverLowersTheSavedProgress()
    {
        // Saved values higher than this run earns must stay as they were.
        PlayerPrefs.SetInt("UnlockedLevels", 9);
        PlayerPrefs.SetInt("OrbsLevel3", 5);
        LoadCavesAndReachTheFinish();
        Assert.Equal(9, PlayerPrefs.GetInt("UnlockedLevels", 1));
        Assert.Equal(5, PlayerPrefs.GetInt("OrbsLevel3", 0));
    }

    [Theory]
    [InlineData("Reset", "Exit", "Level 3 - Caves")]
    [InlineData("Jump", "Exit", "Level 4 - Next")]
    [InlineData("Exit", "Jump", "MainScreen")]
    public void FinishMenuCarriesOutTheFirstChoiceOnceTheSelectSoundHasStopped(string choice, string laterPress, string loaded)
    {
        // Waits first for the title to go and the orb counter to fade in.
        GameObject finish = LoadCavesAndReachTheFinish(2);
        GameObject counter = GameObject.Find("Orbs GUI(Clone)");
        // The choice is pressed in one frame and another option in the next. The second press must
        // not replace the first.
        Input.buttonsDown.Add(choice);
        Frame();
        Input.buttonsDown.Add(laterPress);
        Frame();
        Assert.True(finish);
        // Only Jump is expected to fade the orb counter out before the level goes.
        Assert.Equal(choice == "Jump", counter.guiText.material.color.a < 1);

        // Four more frames cover the 0.25 s length of the placeholder select sound, and then the
        // level loads.
        Host.Run(0.25f);
        Assert.False(finish);
        Assert.Equal(loaded, Application.loadedLevelName);
        // GameInfo and the counter are expected to survive only the Reset choice, which loads the
        // same level again.
        Assert.Equal(choice != "Reset", GameObject.Find("GameInfo") == null);
        Assert.Equal(choice != "Reset", GameObject.Find("Orbs GUI(Clone)") == null);
    }

    [Fact]
    public void FinishMenuOptionsFadeInAfterAWait()
    {
        // The menu is built straight from its resource, with the Reset, Jump and Exit children in
        // that order.
        GameObject menu = (GameObject)Object.Instantiate(Resources.Load("Finish UI"));
        Host.Run(1.5f);
        // After 1.5 s the first option is still unseen, and one more second brings all three to
        // full alpha.
        Assert.True(menu.transform.GetChild(0).guiText.material.color.a <= 0);
        Host.Run(1);
        for (int option = 0; option < 3; option++)
            Assert.Equal(1, menu.transform.GetChild(option).guiText.material.color.a);
    }

    [Fact]
    public void FlashFollowsThePlayerWithItsSoundAndGoesAfterTheLastFrame()
    {
        GameObject player = new GameObject("Player");
        player.transform.position = new Vector3(2, 0, 0);
        GameObject flash = new GameObject("Flash");
        flash.AddComponent<Renderer>();
        FlashScript script = flash.AddComponent<FlashScript>();
        script.player = player.transform;
        script.flashMaterial = new Material();
        script.transformBackSound = new AudioClip { length = 1 };
        script.transformBack = true;
        // Two frames.
        Host.Run(0.125f);
        Assert.Equal(3, flash.transform.position.x);
        Assert.Same(script.transformBackSound, flash.GetComponent<AudioSource>().clip);
        Assert.True(flash.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(2f / 3, flash.renderer.material.mainTextureOffset.x, 0.0001);
        Frame();
        // The implicit bool turns false once the Destroy is carried out at the end of the frame.
        Assert.False(flash);
    }

    [Fact]
    public void FractureBurstsParticlesPlaysTheSoundAndDisablesTheCollider()
    {
        GameObject rock = new GameObject("Rock");
        rock.AddComponent<ParticleSystem>();
        rock.AddComponent<AudioSource>();
        rock.AddComponent<Collider>();
        FracturedObjectScript script = rock.AddComponent<FracturedObjectScript>();
        script.fractureSound = new AudioClip { length = 1 };
        // One frame runs first so that the script's Start has run before Fracture is called
        // outside any frame.
        Frame();
        script.Fracture();
        Assert.Equal(200, rock.particleSystem.particleCount);
        Assert.True(rock.particleSystem.isStopped);
        // Play set timeLeft to the clip's length of 1, and no frame has run since to count it
        // down.
        Assert.True(rock.GetComponent<AudioSource>().isPlaying);
        Assert.False(rock.collider.enabled);
    }

    [Fact]
    public void PausingPausesTheRunningParticleSystemsAndResumingPlaysOnlyThose()
    {
        ParticleSystem running = new GameObject().AddComponent<ParticleSystem>();
        ParticleSystem stopped = new GameObject().AddComponent<ParticleSystem>();
        stopped.Stop();
        GameInfo.Instance.PauseGame(true);
        // Pausing must leave the system that was already stopped in the stopped state, not the
        // paused one.
        Assert.True(GameInfo.Instance.IsPaused && running.isPaused && stopped.isStopped);
        GameInfo.Instance.PauseGame(false);
        Assert.True(!GameInfo.Instance.IsPaused && running.isPlaying && stopped.isStopped);
    }

    [Fact]
    public void GameInfoOutlivesARespawnThatBringsThePlayerToTheSpawnPositionAndEndLevelRemovesIt()
    {
        // Only this level is registered, under the Meadow name, with just a player in it.
        Load("Level 1 - Meadow", () => Host.Player(1));
        Walk(1, 0.5f);
        GameInfo info = GameInfo.Instance;
        info.SpawnPos = new Vector3(5, 0, 0);
        // With the reload that Respawn does, the level loads at the end of the first of these two
        // frames. The new player's Start runs in the second, moving it to x 5 and counting a
        // second start.
        info.Respawn();
        Host.Run(0.125f);
        Assert.True(info);
        Assert.Equal(5, GameObject.Find("Player").transform.position.x);
        Assert.Equal(2, info.TimesLevelStarted);
        Assert.NotNull(GameObject.Find("Orbs GUI(Clone)"));

        info.EndLevel();
        Frame();
        // EndLevel's effect shows after one frame.
        Assert.False(info);
        Assert.Null(GameObject.Find("Orbs GUI(Clone)"));
    }

    [Fact]
    public void InterfaceSoundPlaysEachClipAtItsVolumeAndIsMadeAnewAfterALevelLoad()
    {
        InterfaceSoundScript sound = InterfaceSoundScript.Instance;
        var plays = new (System.Action, string, float)[]
        {
            (sound.PlayScroll, "ScrollSound", 0.7f), (sound.PlaySelect, "SelectSound", 0.5f),
            (sound.PlayCancel, "CancelSound", 0.5f), (sound.PlayError, "ErrorSound", 0.5f), (sound.PlayPause, "PauseSound", 0.5f),
        };
        foreach ((System.Action play, string clip, float volume) in plays)
        {
            play();
            // Each clip's name is the last part of its resource path, as AddResource sets it, so
            // Sounds/ScrollSound gives ScrollSound.
            Assert.Equal(clip, sound.audio.clip.name);
            Assert.Equal(volume, sound.audio.volume);
        }
        Load("MainScreen", () => { });
        // After the load the old instance compares equal to null, and Instance gives a live one.
        Assert.False(sound);
        Assert.True(InterfaceSoundScript.Instance);
    }

    [Theory]
    [InlineData("Finish", false, true)]
    [InlineData("EndTrigger", false, true)]
    [InlineData("Finish", true, false)]
    [InlineData("", false, false)]
    public void KillZoneKillsACharacterOnlyWhileTheEndIsNotReached(string end, bool endReached, bool dies)
    {
        // The finish is built first so that its collider comes first in the scene. In the first
        // frame, EnterTriggers then sends the player's entry into a finish at 0 before its entry
        // into the kill zone at 0. A finish at 9 is never reached.
        Load("Level 1 - Meadow", () =>
        {
            if (end == "Finish")
                Host.Finish(endReached ? 0 : 9);
            if (end == "EndTrigger")
                Host.EndTrigger(9);
            Host.MainCamera();
            Host.Player(0);
            Host.Trigger("Kill Zone", 0).AddComponent<KillZoneScript>();
            // Not a character, so the kill zone ignores it.
            new GameObject("Crate").AddComponent<CharacterController>();
        });
        GameObject player = GameObject.Find("Player");
        Host.Run(0.25f);
        // The held reference compares equal to null once its object is destroyed, which a reload
        // of the level also does, so a new Player built again does not hide a death. With no end
        // object at all, the player is expected to live.
        Assert.Equal(dies, player == null);
    }

    [Fact]
    public void LastLevelEndLiftsThePlayerThenShowsTheStarsFadesThePlaneAndShowsTheCompletedScreen()
    {
        Load("Level 7 - End", () =>
        {
            Host.Player(0);
            Host.MainCamera();
            Host.Trigger("Orb", 0);
            Host.EndTrigger(2);
        });
        // The walk enters the end trigger at x 2 in its fifth frame, as in the Caves helper.
        Walk(1, 0.5f);
        GameObject player = GameObject.Find("Player");
        Assert.Null(player.GetComponent<CharacterMovement>());
        // For Level 7, the expected unlocked count is 8.
        Assert.Equal(8, PlayerPrefs.GetInt("UnlockedLevels", 1));
        Assert.Equal(1, PlayerPrefs.GetInt("OrbsLevel7", 0));

        Host.Run(2);
        Assert.True(player.transform.position.y > 0);
        Assert.Null(GameObject.Find("StarsFusingEffect(Clone)"));

        Host.Run(1);
        Assert.NotNull(GameObject.Find("StarsFusingEffect(Clone)"));
        Assert.False(player.renderer.enabled);
        Assert.True(player.transform.FindChild("Particle System").particleSystem.isStopped);
        // The camera is expected exactly at the player's position, without CamScript's offset of
        // (0, 2, -10).
        Assert.Equal(player.transform.position, Camera.main.transform.position);

        Host.Run(4);
        Assert.True(GameObject.Find("Hide Stars Plane").renderer.material.color.a <= 0);
        Assert.NotNull(GameObject.Find("CompletedScreen(Clone)"));
        Assert.Equal("PauseSound", InterfaceSoundScript.Instance.audio.clip.name);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LastWallBreaksForAPlayerHoldingEveryOrbAndKillsOthers(bool everyOrb)
    {
        Load("Level 2 - Summit", () =>
        {
            Host.Player(0);
            Host.Trigger("Orb", 0);
            if (!everyOrb)
                Host.Trigger("Orb", 20);
            Host.Trigger("Last Wall", 2).AddComponent<LastWallScript>();
            Host.Text("Wall Counter", "").AddComponent<LastWallCounterScript>();
        });
        // This first frame after the load starts the scripts and collects the orb at x 0. The
        // counter then reads 1/1, or 1/2 with the orb at 20 that is never reached.
        Frame();
        GameObject player = GameObject.Find("Player");
        Assert.Equal(everyOrb ? "1/1" : "1/2", GameObject.Find("Wall Counter").GetComponent<TextMesh>().text);
        Walk(1, 0.5f);
        Assert.Equal(everyOrb, GameObject.Find("LastWallExploding(Clone)") != null);
        Assert.Equal(everyOrb, GameObject.Find("Last Wall") == null);
        // (bool)player is false once the player has been destroyed.
        Assert.Equal(everyOrb, (bool)player);
    }

    [Fact]
    public void LatticeLetsThePlayerThroughAndRestoresTheCollision()
    {
        Collider player = Host.Player(0).collider;
        GameObject lattice = new GameObject("Lattice");
        lattice.AddComponent<Collider>();
        LatticeScript script = lattice.AddComponent<LatticeScript>();
        script.SandThroughLattice();
        // GetIgnoreCollision checks both orders of the pair, so it finds the pair whichever order
        // it was stored in.
        Assert.True(Physics.GetIgnoreCollision(lattice.collider, player));
        script.PlayerThroughLattice();
        Assert.False(Physics.GetIgnoreCollision(lattice.collider, player));
    }

    [Fact]
    public void LevelTitleShowsTheSceneNameHoldsWhilePausedThenFadesTheOrbCounterIn()
    {
        Load("Level 1 - Meadow", () => { });
        GameInfo info = GameInfo.Instance;
        GameObject title = GameObject.Find("LevelNameGUI(Clone)");
        Host.Run(0.25f);
        // Four frames cover the prefab's 0.25 s fading time, so the title is at full alpha, with
        // the scene name split over two lines.
        Assert.Equal("Level 1\nMeadow", title.guiText.text);
        Assert.Equal(1, title.guiText.material.color.a);

        info.PauseGame(true);
        Host.Run(2);
        Assert.True(title);
        Assert.Equal(1, title.guiText.material.color.a);

        info.PauseGame(false);
        // The prefab's 0.5 s visible time and 0.25 s fade fit within these 1.5 s, which leaves
        // time for the counter to start fading in.
        Host.Run(1.5f);
        Assert.False(title);
        Assert.True(GameObject.Find("Orbs GUI(Clone)").guiText.material.color.a > 0);
    }

    [Fact]
    public void LevelTimerShowsWholeSecondsAndStopsWhilePaused()
    {
        GameObject timer = new GameObject("Timer");
        timer.AddComponent<GUIText>();
        timer.AddComponent<LevelTimer>();
        Host.Run(1.5f);
        // Sums of sixteenths stay exact, so 1.5 s unpaused plus 0.5 s later make exactly 2 and
        // show 2. The paused second adds nothing.
        Assert.Equal("1", timer.guiText.text);
        GameInfo.Instance.PauseGame(true);
        Host.Run(1);
        Assert.Equal("1", timer.guiText.text);
        GameInfo.Instance.PauseGame(false);
        Host.Run(0.5f);
        Assert.Equal("2", timer.guiText.text);
    }

    [Fact]
    public void LinkTextTakesTheHoverMaterialAndOpensItsUrlOnAClick()
    {
        Host.AddLevels();
        Application.LoadLevel("MainScreen");
        Frame();
        GameObject link = GameObject.Find("Link");
        Frame();
        Assert.Equal("link", link.guiText.material.name);
        // The point (150, 120) lies inside the inset that starts at (100, 100) and is 200 wide and
        // 40 high.
        Input.mousePosition = new Vector3(150, 120, 0);
        Input.mouseButtonsDown.Add(0);
        Frame();
        Assert.Equal("hover", link.guiText.material.name);
        Assert.Equal(link.GetComponent<LinkScript>().url, Application.openedURL);
    }

    [Fact]
    public void LinkTextureShowsOneHoverBoxWhileTheMouseIsOverIt()
    {
        GameObject link = new GameObject("Link");
        link.AddComponent<GUITexture>().pixelInset = new Rect(10, 10, 100, 40);
        link.AddComponent<LinkScript>();
        Input.mousePosition = new Vector3(50, 20, 0);
        Host.Run(0.125f);
        Assert.Equal(1, link.transform.childCount);
        // The hover box is the link's inset grown by 5 pixels on every side: (10 - 5, 10 - 5, 100
        // + 10, 40 + 10).
        Assert.Equal(new Rect(5, 5, 110, 50), link.transform.GetChild(0).guiTexture.pixelInset);
        Input.mousePosition = Vector3.zero;
        Frame();
        // Destroying the box at the end of the frame clears its parent, so the count is 0 right
        // after that frame.
        Assert.Equal(0, link.transform.childCount);
    }

    [Fact]
    public void PlayerWalksAndCountsOrbsWithTheCameraAndTheCounterFollowing()
    {
        Host.Player(0);
        Host.MainCamera();
        Host.Trigger("Orb", 2);
        Host.Trigger("Orb", 20);
        // Sixteen frames of 0.3125 take the player from 0 to 5, past the orb at 2 but not as far
        // as the one at 20.
        Walk(1, 1);
        CharacterMovement player = GameObject.Find("Player").GetComponent<CharacterMovement>();
        Assert.Equal(1, player.OrbsCollected);
        Assert.Equal(2, player.OrbsInLevel);
        Assert.Equal(1, player.Direction);
        Walk(-1, 0.25f);
        Assert.Equal(-1, player.Direction);
        // Four frames back leave 5 - 1.25 = 3.75.
        Assert.Equal(3.75f, player.transform.position.x);

        GameInfo.Instance.PauseGame(true);
        Walk(1, 1);
        Assert.Equal(3.75f, player.transform.position.x);
        // The camera keeps following at CamScript's default distance while paused.
        Assert.Equal(player.transform.position + new Vector3(0, 2, -10), Camera.main.transform.position);
        Assert.Equal("1/2", GameObject.Find("Orbs GUI(Clone)").guiText.text);
    }
}
