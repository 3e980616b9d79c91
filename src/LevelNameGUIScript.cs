/*
 * Shows the scene name as a GUI title that fades in, stays, and fades out, then tells the orbs
 * counter to fade in and removes itself. Its string stages run as consecutive ifs, so one can hand
 * over to the next in the same frame. They freeze while the game is paused.
 */
using UnityEngine;

public class LevelNameGUIScript : MonoBehaviour
{

    public float fadingTime;
    public float visibleTime;

    private float fadedTime;
    private string state = "FadeIn";

    void Start()
    {
        Color color = guiText.material.color;
        color.a = 0;
        guiText.material.color = color;
        
        string levelName = Application.loadedLevelName;
        if (levelName.Contains(" "))
            levelName = levelName.Replace(" - ", "\n");

        guiText.text = levelName;
    }

    void Update()
    {
        if (GameInfo.Instance.IsPaused == false)
        {
            if (state == "FadeIn")
            {
                fadedTime += Time.deltaTime;

                Color color = guiText.material.color;
                color.a = fadedTime / fadingTime;
                guiText.material.color = color;

                if (fadedTime > fadingTime)
                {
                    state = "Visible";
                    fadedTime = 0;
                }
            }

            if (state == "Visible")
            {
                // visibleTime itself counts down, so the field's set value is used up rather than
                // copied.
                visibleTime -= Time.deltaTime;
                if (visibleTime <= 0)
                    state = "FadeOut";
            }

            if (state == "FadeOut")
            {
                fadedTime += Time.deltaTime;

                Color color = guiText.material.color;
                color.a = 1 - (fadedTime / fadingTime);
                guiText.material.color = color;

                if (fadedTime > fadingTime)
                {
                    GameObject.Find("Orbs GUI(Clone)").GetComponent<CounterScript>().FadeIn();
                    Destroy(gameObject);
                }
            }
        }
    }
}
