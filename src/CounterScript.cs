using UnityEngine;

/// <summary>
/// The orb counter GUI: shows the player's collected over total orbs. It starts hidden until FadeIn.
/// </summary>
public class CounterScript : MonoBehaviour
{
    public float fadeInTime = 1f;

    // Alpha change per second: positive while fading in, negative while fading out.
    private float fadeSpeed;

    void Start()
    {
        Color color = guiText.material.color;
        color.a = 0;
        guiText.material.color = color;
    }

    void Update()
    {
        // The player loses its CharacterMovement at the last level's end. The count stays as it was.
        GameObject player = GameObject.Find("Player");
        CharacterMovement movement = player ? player.GetComponent<CharacterMovement>() : null;
        if (movement)
            guiText.text = movement.OrbsCollected + "/" + movement.OrbsInLevel;

        Color color = guiText.material.color;
        color.a = Mathf.Clamp01(color.a + fadeSpeed * Time.deltaTime);
        guiText.material.color = color;
    }

    public void FadeIn()
    {
        fadeSpeed = 1 / fadeInTime;
    }

    public void FadeOut(float duration)
    {
        fadeSpeed = -1 / duration;
    }
}
