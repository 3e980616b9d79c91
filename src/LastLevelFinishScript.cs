/*
 * Ends the last level. When a character enters, it hands the character to a LastLevelFinishMoment,
 * removes its movement and saves progress. Once ShowStars is called, Update fades out the plane
 * hiding the stars and then shows the completed screen.
 */
using UnityEngine;

public class LastLevelFinishScript : MonoBehaviour
{
    private bool reachedFinished;
    public bool ReachedFinished
    {
        get { return reachedFinished; }
    }

    private bool showStars;

    private float passedTime;
    private float hidePlaneFadeTime = 4f;

    public GameObject hideStarsPlane;

    void OnTriggerEnter(Collider other)
    {
        // Only a character runs this, once. The speed is read before CharacterMovement is destroyed
        // below.
        if (other.GetComponent<CharacterMovement>() == null)
            return;
        LastLevelFinishMoment starsScript = other.gameObject.AddComponent<LastLevelFinishMoment>();
        starsScript.Initialize(other.gameObject.GetComponent<CharacterMovement>().speed);

        reachedFinished = true;
        Destroy(other.gameObject.GetComponent<CharacterMovement>());

        // Destroy takes effect only at the end of the frame, so SaveData can still read the
        // Player's CharacterMovement here.
        SaveData();
    }

    public void ShowStars()
    {
        showStars = true;
    }

    void Update()
    {
        if (showStars)
        {
            passedTime += Time.deltaTime;

            Color color = hideStarsPlane.renderer.material.color;
            // Alpha falls linearly over 4 s, so after 1 s the plane is at 0.75.
            color.a = 1 - (passedTime / hidePlaneFadeTime);
            hideStarsPlane.renderer.material.color = color;

            if (passedTime >= hidePlaneFadeTime)
            {
                Instantiate(Resources.Load("CompletedScreen"), Vector3.zero, Quaternion.identity);
                InterfaceSoundScript.Instance.PlayPause();
                // Removing this component stops Update, so the completed screen and sound appear
                // once.
                Destroy(this);
            }
        }
    }

    private void SaveData()
    {
        //Checks if next level is unlocked
        string levelString = Application.loadedLevelName;
        // This uses the same name-to-number reduction as the normal finish. 'Level 10 - End' gives
        // '10', which must parse as an integer.
        if (levelString.Contains("Level "))
            levelString = levelString.Remove(levelString.IndexOf("Level "), "Level ".Length);
        if (levelString.Contains(" "))
            levelString = levelString.Remove(levelString.IndexOf(" "));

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
