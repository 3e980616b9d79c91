/*
 * Fades a text object in, holds it, then fades it out after something enters this invisible
 * trigger, while sliding the text sideways with the player. The stages are string states checked
 * by consecutive ifs, so a stage that ends can hand over to the next in the same frame. Everything
 * halts while the game is paused.
 */
using UnityEngine;

public class FadingTextScript : MonoBehaviour
{
    public GameObject textToFade;
    public float fadingTime;
    public float visibleTime;

    private float fadedTime;
    private float visibleTimeLeft;
    private string state = "Waiting";

    void OnTriggerEnter()
    {
        state = "FadeIn";
    }

    void Start()
    {
        // The trigger's own mesh stays hidden. Only textToFade is shown, and it starts fully
        // transparent.
        this.renderer.enabled = false;

        Color color = textToFade.renderer.material.color;
        color.a = 0;
        textToFade.renderer.material.color = color;
    }

    void Update()
    {
        if (GameInfo.Instance.IsPaused == false)
        {
            if (state == "FadeIn")
            {
                fadedTime += Time.deltaTime;

                Color color = textToFade.renderer.material.color;
                // Alpha grows linearly: with fadingTime 2, after 0.5 s it is 0.25.
                color.a = fadedTime / fadingTime;
                textToFade.renderer.material.color = color;

                if (fadedTime > fadingTime)
                {
                    state = "Visible";
                    fadedTime = 0;
                    visibleTimeLeft = visibleTime;
                }
            }

            if (state == "Visible")
            {
                visibleTimeLeft -= Time.deltaTime;
                if (visibleTimeLeft <= 0)
                    state = "FadeOut";
            }

            if (state == "FadeOut")
            {
                fadedTime += Time.deltaTime;

                Color color = textToFade.renderer.material.color;
                color.a = 1 - (fadedTime / fadingTime);
                textToFade.renderer.material.color = color;

                if (fadedTime > fadingTime)
                {
                    state = "Waiting";
                    fadedTime = 0;
                }
            }

            if (state != "Waiting")
                textToFade.transform.Translate(new Vector3(GameObject.Find("Player").GetComponent<CharacterMovement>().Direction, 0, 0) * Time.deltaTime * 7);
        }
    }
}
