/*
 * Breaks an object apart on demand. Fracture bursts 200 particles under gravity, stops further
 * emission, plays the fracture sound from the object's AudioSource and disables its collider.
 */
using UnityEngine;

public class FracturedObjectScript : MonoBehaviour
{
    public AudioClip fractureSound;
    private AudioSource audioSource;

    public void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.clip = fractureSound;
        audioSource.volume = 1.5f;
    }

    public void Fracture()
    {
        particleSystem.gravityModifier = 1.5f;
        particleSystem.Emit(200);
        particleSystem.Stop();

        audioSource.Play();

        collider.enabled = false;
    }
}
