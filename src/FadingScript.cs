/*
 * Base class for a timed three-stage fade. Update drives one clock through fade-in, visible and
 * fade-out, and reports each stage's progress to a virtual hook. Subclasses override the hooks to
 * draw the effect.
 */
using UnityEngine;

public class FadingScript : MonoBehaviour
{

    public float fadeInTime = 1f;
    public float visibleTime = 1f;
    public float fadeOutTime = 1f;

    private float passedTime;
    private Mode mode;

    private enum Mode
    {
        FadeIn,
        Visible,
        FadeOut
    }

    void Update()
    {
        passedTime += Time.deltaTime;
        switch (mode)
        {
            case Mode.FadeIn:
                // The ratio is elapsed time over stage length. With fadeInTime 2 and 0.5 s passed,
                // OnFadingIn gets 0.25, and on the last frame it can exceed 1.
                OnFadingIn(passedTime / fadeInTime);
                if (passedTime >= fadeInTime)
                {
                    mode = Mode.Visible;
                    passedTime = 0;
                }
                break;

            case Mode.Visible:
                OnVisible(passedTime / visibleTime);
                if (passedTime >= visibleTime)
                {
                    mode = Mode.FadeOut;
                    passedTime = 0;
                }
                break;

            case Mode.FadeOut:
                OnFadingOut(passedTime / fadeOutTime);
                // Fade-out has no following mode. Once fadeOutTime is reached, OnFadedOut runs
                // again on every later frame.
                if (passedTime >= fadeOutTime)
                    OnFadedOut();
                break;
        }

        print(mode + " " + passedTime);
    }

    protected virtual void OnFadingIn(float ratio)
    { }

    protected virtual void OnVisible(float ratio)
    { }

    protected virtual void OnFadingOut(float ratio)
    { }

    protected virtual void OnFadedOut()
    { }
}
