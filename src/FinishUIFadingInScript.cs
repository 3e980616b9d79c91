/*
 * Fades in the three finish-menu options together. After a 1.5 s delay, their alpha rises from 0
 * to 1 over one second, and then they stay as they are.
 */
using UnityEngine;

public class FinishUIFadingInScript : MonoBehaviour
{
    private GameObject option1;
    private GameObject option2;
    private GameObject option3;

    public enum State { Waiting, FadeIn, Visible, FadeOut }
    public State state = State.FadeIn;

    private float waitingTime = 1.5f;
    private float fadeInTime = 1f;

    private float passedTime;

    void Start()
    {
        // The object needs at least three children, each carrying a GUIText.
        option1 = transform.GetChild(0).gameObject;
        option2 = transform.GetChild(1).gameObject;
        option3 = transform.GetChild(2).gameObject;

        UpdateAlpha(0);
    }

    void Update()
    {
        passedTime += Time.deltaTime;

        switch (state)
        {
            case State.Waiting:
                if (passedTime > waitingTime)
                    state = State.FadeIn;
                break;

            case State.FadeIn:
                // The state starts at FadeIn, so the delay comes only from subtracting
                // waitingTime. At 2.0 s alpha is 0.5, Visible is reached after 2.5 s, and before
                // 1.5 s the value is below zero.
                UpdateAlpha((passedTime - waitingTime) / fadeInTime);
                if (passedTime - waitingTime > fadeInTime)
                    state = State.Visible;
                break;
        }
    }

    void UpdateAlpha(float alpha)
    {
        // All three options take option1's color with the new alpha.
        Color color = option1.guiText.material.color;
        color.a = alpha;
        option1.guiText.material.color = color;
        option2.guiText.material.color = color;
        option3.guiText.material.color = color;
    }
}
