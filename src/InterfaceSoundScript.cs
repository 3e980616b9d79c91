/*
 * Plays interface sounds through one lazily created object with a single AudioSource, loading five
 * clips from Resources/Sounds. Because the source is shared, each Play call replaces the clip that
 * was playing. Callers such as the finish screen poll audio.isPlaying to wait for a sound to end.
 */
using UnityEngine;

public class InterfaceSoundScript : MonoBehaviour
{
    private static InterfaceSoundScript instance;

    public static InterfaceSoundScript Instance
    {
        get
        {
            if (instance == null)
            {
                // The object isn't kept across scene loads, so it is rebuilt, with its clips
                // reloaded, on the first access in each scene.
                GameObject go = new GameObject();
                go.AddComponent<AudioSource>();
                instance = go.AddComponent<InterfaceSoundScript>();

                instance.Initialize();

                go.name = "InterfaceSound";
            }
            return instance;
        }
    }

    private AudioClip scrollClip;
    private AudioClip selectClip;
    public float SelectClipDuration
    {
        // Length of the select clip in seconds, used to time fades to the select sound.
        get { return selectClip.length; }
    }
    private AudioClip cancelClip;
    private AudioClip errorClip;
    private AudioClip pauseClip;

    private void Initialize()
    {
        scrollClip = (AudioClip)Resources.Load("Sounds/ScrollSound", typeof(AudioClip));
        selectClip = (AudioClip)Resources.Load("Sounds/SelectSound", typeof(AudioClip));
        cancelClip = (AudioClip)Resources.Load("Sounds/CancelSound", typeof(AudioClip));
        errorClip = (AudioClip)Resources.Load("Sounds/ErrorSound", typeof(AudioClip));
        pauseClip = (AudioClip)Resources.Load("Sounds/PauseSound", typeof(AudioClip));
    }

    public void PlayScroll()
    {
        audio.volume = 0.7f;
        audio.clip = scrollClip;
        audio.Play();
    }

    public void PlaySelect()
    {
        audio.volume = 0.5f;
        audio.clip = selectClip;
        audio.Play();
    }

    public void PlayCancel()
    {
        audio.volume = 0.5f;
        audio.clip = cancelClip;
        audio.Play();
    }

    public void PlayError()
    {
        audio.volume = 0.5f;
        audio.clip = errorClip;
        audio.Play();
    }

    public void PlayPause()
    {
        audio.volume = 0.5f;
        audio.clip = pauseClip;
        audio.Play();
    }
}
