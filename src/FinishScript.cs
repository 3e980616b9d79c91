/*
 * Ends a level when the object named Player touches this hidden trigger: CamScript is removed from
 * the main camera, the Finish UI appears and progress is saved. Update then eases the camera and
 * accepts one menu choice. The chosen scene loads only after the shared interface sound stops.
 * ReachedFinished tells other scripts the level is over.
 */
using UnityEngine;

public class FinishScript : MonoBehaviour {

    public Transform target;
    public float changingCamSpeed;
    public float changeSizeSpeed;
    public float targetSize;

    private bool reachedFinished = false;
    public bool ReachedFinished
    {
        get { return reachedFinished; }
    }

    private enum ButtonPressed
    {
        None,
        Restart,
        NextLevel,
        MainMenu
    }
    private ButtonPressed buttonPressed = ButtonPressed.None;

    void Start()
    {
        this.renderer.enabled = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Player")
        {
            Destroy(Camera.main.GetComponent<CamScript>());
            reachedFinished = true;
            Instantiate(Resources.Load("Finish UI"));

            SaveData();
        }
    }

    void Update()
    {
        if (reachedFinished)
        {
            // Each frame covers Time.deltaTime * changingCamSpeed of the remaining distance,
            // easing toward a point 100 units right of target. Orthographic size eases to
            // targetSize the same way.
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, target.position + Vector3.right * 100, Time.deltaTime * changingCamSpeed);
            Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, targetSize, Time.deltaTime * changeSizeSpeed);

            if (buttonPressed == ButtonPressed.None)
            {
                if (Input.GetButtonDown("Reset"))
                {
                    buttonPressed = ButtonPressed.Restart;
                    InterfaceSoundScript.Instance.PlaySelect();
                }
                if (Input.GetButtonDown("Jump"))
                {
                    buttonPressed = ButtonPressed.NextLevel;
                    // The orbs counter fades out over the select sound's length, matching the wait
                    // before the next scene loads.
                    GameObject.Find("Orbs GUI(Clone)").GetComponent<CounterScript>().FadeOut(InterfaceSoundScript.Instance.SelectClipDuration);
                    InterfaceSoundScript.Instance.PlaySelect();
                }
                if (Input.GetButtonDown("Exit"))
                {
                    buttonPressed = ButtonPressed.MainMenu;
                    InterfaceSoundScript.Instance.PlaySelect();
                }
            }

            else if (InterfaceSoundScript.Instance.audio.isPlaying == false)
            {
                switch (buttonPressed)
                {
                    case ButtonPressed.Restart:
                        Application.LoadLevel(Application.loadedLevel);
                        break;
                    case ButtonPressed.NextLevel:
                        // EndLevel destroys the persistent GameInfo and orbs counter so the next
                        // scene builds fresh ones. Restart skips this and keeps them.
                        GameInfo.Instance.EndLevel();
                        Application.LoadLevel(Application.loadedLevel + 1);
                        break;
                    case ButtonPressed.MainMenu:
                        GameInfo.Instance.EndLevel();
                        Application.LoadLevel("MainScreen");
                        break;
                }
            }
        }
    }

    private void SaveData()
    {
        //Checks if next level is unlocked
        string levelString = Application.loadedLevelName;
        // The scene name is reduced to its number. For 'Level 3 - Caves', removing 'Level ' gives
        // '3 - Caves', and cutting from the first space leaves '3'. A name that doesn't reduce to
        // an integer makes int.Parse throw.
        if (levelString.Contains("Level "))
            levelString = levelString.Remove(levelString.IndexOf("Level "), "Level ".Length);
        if (levelString.Contains(" "))
            levelString = levelString.Remove(levelString.IndexOf(" "));

        // Progress never drops: finishing level 3 raises UnlockedLevels to 4 only if it was lower.
        // The default is 1.
        if (PlayerPrefs.GetInt("UnlockedLevels", 1) < int.Parse(levelString) + 1)
        {
            PlayerPrefs.SetInt("UnlockedLevels", int.Parse(levelString) + 1);
        }

        //Checks if best score is overdone
        string savedOrbsString = "OrbsLevel" + levelString;
        if (PlayerPrefs.GetInt(savedOrbsString, 0) < GameObject.Find("Player").GetComponent<CharacterMovement>().OrbsCollected)
        {
            PlayerPrefs.SetInt(savedOrbsString, GameObject.Find("Player").GetComponent<CharacterMovement>().OrbsCollected);
        }

        PlayerPrefs.Save();
    }
}
