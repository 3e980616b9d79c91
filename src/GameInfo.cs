/*
 * Holds per-level state in one lazily created object: the pause flag, the player's spawn position
 * and a start counter. Outside MainScreen, it also spawns the level name and orbs counter GUIs and
 * keeps itself and the counter across scene loads. Values therefore survive Respawn's reload of
 * the same scene. EndLevel destroys both to reset them.
 */
using UnityEngine;

public class GameInfo : MonoBehaviour
{
    private static GameInfo instance;

    public static GameInfo Instance
    {
        get 
        {
            if (instance == null)
            {
                GameObject go = new GameObject();
                // AddComponent runs Awake immediately, so the first Instance access also spawns
                // the GUIs.
                instance = go.AddComponent<GameInfo>();
                go.name = "GameInfo";
            }
            return instance;
        }
    }

    private bool isPaused;
    public bool IsPaused
    {
        get { return isPaused; }
    }

    private Vector3 spawnPos;
    public Vector3 SpawnPos
    {
        set { spawnPos = value; }
        get { return spawnPos; }
    }

    private int timesLevelStarted;
    public int TimesLevelStarted
    {
        set { timesLevelStarted = value; }
        get { return timesLevelStarted; }
    }

    public void PauseGame(bool state)
    {
        if (state == true)
        {
            isPaused = true;

            foreach (ParticleSystem particle in FindSceneObjectsOfType(typeof(ParticleSystem)))
            {
                if (particle.isPlaying)
                    particle.Pause();
            }
        }
        else
        {
            isPaused = false;

            // Unpausing plays only the particle systems that pausing paused.
            foreach (ParticleSystem particle in FindSceneObjectsOfType(typeof(ParticleSystem)))
            {
                if (particle.isPaused)
                    particle.Play();
            }
        }
    }

    void Awake()
    {
        if (Application.loadedLevelName != "MainScreen")
        {
            Instantiate(Resources.Load("LevelNameGUI"));
            DontDestroyOnLoad(Instantiate(Resources.Load("Orbs GUI")));
            DontDestroyOnLoad(gameObject);

            // The spawn position is recorded only if a Player exists when GameInfo wakes.
            if (GameObject.Find("Player") != null)
                spawnPos = GameObject.Find("Player").transform.position;
        }
    }

    public void EndLevel()
    {
        Destroy(gameObject);
        Destroy(GameObject.Find("Orbs GUI(Clone)"));
    }

    public void Respawn()
    {
        Application.LoadLevel(Application.loadedLevelName);
    }
}
