// The host's part, done here in place of the engine: the placeholder resources and the levels that
// the scripts in src/ expect, built through the engine's stand-in (stubs/UnityEngine). The tests
// build their objects with it too.
using System;
using UnityEngine;

public static class Host
{
    // A sixteenth of a second, so that sums of frame times stay exact.
    public const float FrameTime = 0.0625f;

    /// <summary>
    /// Steps frames for the given game time. After each, afterEachFrame learns whether it ended by
    /// loading a level, whose objects a player does not see before they start.
    /// </summary>
    public static void Run(float seconds, Action<bool> afterEachFrame = null)
    {
        for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
        {
            bool loadedLevel = Engine.Step(FrameTime);
            afterEachFrame?.Invoke(loadedLevel);
        }
    }

    /// <summary>
    /// Blank placeholders with only what the scripts need: no art, and silent clips with a length.
    /// </summary>
    public static void AddResources()
    {
        Engine.AddResource("LevelNameGUI", new Prefab(() =>
        {
            GameObject title = new GameObject();
            title.AddComponent<GUIText>();
            LevelNameGUIScript script = title.AddComponent<LevelNameGUIScript>();
            script.fadingTime = 0.25f;
            script.visibleTime = 0.5f;
            return title;
        }));
        Engine.AddResource("Orbs GUI", new Prefab(() =>
        {
            GameObject counter = new GameObject();
            counter.AddComponent<GUIText>();
            counter.AddComponent<CounterScript>();
            return counter;
        }));
        Engine.AddResource("Finish UI", new Prefab(() =>
        {
            GameObject menu = new GameObject();
            foreach (string option in new[] { "Reset", "Jump", "Exit" })
            {
                GameObject child = new GameObject(option);
                child.AddComponent<GUIText>().text = option;
                child.transform.parent = menu.transform;
            }
            menu.AddComponent<FinishUIFadingInScript>();
            return menu;
        }));
        foreach (string name in new[] { "StarsFusingEffect", "CompletedScreen", "LastWallExploding" })
            Engine.AddResource(name, new Prefab(() => new GameObject()));
        foreach (string sound in new[] { "Scroll", "Select", "Cancel", "Error", "Pause" })
            Engine.AddResource("Sounds/" + sound + "Sound", new AudioClip { length = 0.25f });
    }

    public static void AddLevels()
    {
        Engine.AddLevel("MainScreen", () =>
        {
            GameObject link = new GameObject("Link");
            link.AddComponent<ExitScript>();
            link.AddComponent<GUIText>().pixelInset = new Rect(100, 100, 200, 40);
            LinkScript script = link.AddComponent<LinkScript>();
            script.url = "https://example.org/";
            script.linkMaterial = new Material { name = "link" };
            script.hoverMaterial = new Material { name = "hover" };
        });
        Engine.AddLevel("Level 1 - Meadow", () =>
        {
            Player(0);
            MainCamera();
            Trigger("Orb", 3);
            Trigger("Orb", 6);
            FadingTextScript hint = Trigger("Hint Trigger", 8).AddComponent<FadingTextScript>();
            hint.textToFade = Text("Hint", "Collect every orb");
            hint.fadingTime = 0.5f;
            hint.visibleTime = 1;
            Trigger("Kill Zone", -4).AddComponent<KillZoneScript>();
            GameObject timer = new GameObject("Timer");
            timer.AddComponent<GUIText>();
            timer.AddComponent<LevelTimer>();
            Finish(12);
        });
        Engine.AddLevel("Level 2 - Summit", () =>
        {
            Player(0);
            MainCamera();
            Trigger("Orb", 3);
            Trigger("Orb", 6);
            Trigger("Last Wall", 9).AddComponent<LastWallScript>();
            Text("Wall Counter", "").AddComponent<LastWallCounterScript>();
            EndTrigger(12);
        });
    }

    public static GameObject Player(float x)
    {
        GameObject player = new GameObject("Player");
        player.transform.position = new Vector3(x, 0, 0);
        player.AddComponent<CharacterController>().size = new Vector3(1, 2, 1);
        player.AddComponent<Renderer>();
        player.AddComponent<CharacterMovement>();
        GameObject particles = new GameObject("Particle System");
        particles.AddComponent<ParticleSystem>();
        particles.transform.parent = player.transform;
        return player;
    }

    public static void MainCamera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CamScript>();
    }

    /// <summary>
    /// A trigger box with a renderer, which the scripts hide.
    /// </summary>
    public static GameObject Trigger(string name, float x)
    {
        GameObject trigger = new GameObject(name);
        trigger.transform.position = new Vector3(x, 0, 0);
        trigger.AddComponent<Renderer>();
        trigger.AddComponent<Collider>().isTrigger = true;
        return trigger;
    }

    /// <summary>
    /// A text in the world: a TextMesh drawn by a Renderer.
    /// </summary>
    public static GameObject Text(string name, string text)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<Renderer>();
        go.AddComponent<TextMesh>().text = text;
        return go;
    }

    public static FinishScript Finish(float x)
    {
        FinishScript finish = Trigger("Finish", x).AddComponent<FinishScript>();
        finish.target = finish.transform;
        finish.changingCamSpeed = finish.changeSizeSpeed = 2;
        finish.targetSize = 3;
        return finish;
    }

    public static LastLevelFinishScript EndTrigger(float x)
    {
        LastLevelFinishScript end = Trigger("EndTrigger", x).AddComponent<LastLevelFinishScript>();
        end.hideStarsPlane = new GameObject("Hide Stars Plane");
        end.hideStarsPlane.AddComponent<Renderer>();
        return end;
    }
}
