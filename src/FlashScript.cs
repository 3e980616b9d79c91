/*
 * Plays a one-shot sprite-sheet flash that follows the player along with a transform sound, then
 * destroys itself after the last frame. The texture is treated as a numFramesX by numFramesY grid
 * and stepped through by shifting the material's texture offset.
 */
using UnityEngine;

public class FlashScript : MonoBehaviour
{

    public Material flashMaterial;
    public Transform player;
    public AudioClip transformSound;
    public AudioClip transformBackSound;
    public bool transformBack = false;

    private AudioSource transformAudioSource;

    public int numFramesX = 3;
    public int numFramesY = 1;
    public int frameRate = 20;

    private Vector2 frameSize;
    private float animationDeltaTime;
    private float passedTime;
    private float offsetX;
    private float offsetY;

    // Use this for initialization
    void Start()
    {
        renderer.material = flashMaterial;
        // Each frame is one grid cell in UV space; with 3 by 1 frames the scale is (1/3, 1).
        frameSize = new Vector2(1.0f / numFramesX, 1.0f / numFramesY);
        renderer.material.mainTextureScale = frameSize;

        animationDeltaTime = 1.0f / frameRate;

        transformAudioSource = gameObject.AddComponent<AudioSource>();
        transformAudioSource.volume = 0.5f;
        if (transformBack == false)
            transformAudioSource.clip = transformSound;
        else
            transformAudioSource.clip = transformBackSound;

        transformAudioSource.Play();
    }

    void Update()
    {
        transform.position = player.position + Vector3.right;

        passedTime += Time.deltaTime;
        // The animation advances at most one frame per Update, and at 20 fps a frame lasts 0.05 s.
        // After the last column the offset wraps to the next row, and passing the last row
        // destroys the flash; with 3 by 1 frames that happens after the third frame.
        if (passedTime > animationDeltaTime)
        {
            offsetX += frameSize.x;
            if (offsetX >= 1)
            {
                offsetX = 0;

                offsetY += frameSize.y;
                if (offsetY >= 1)
                    Destroy(gameObject);
            }

            passedTime = 0;
        }

        renderer.material.mainTextureOffset = new Vector2(offsetX, offsetY);
    }
}
