/*
 * An invisible trigger that kills any character entering it, but only while a Finish or EndTrigger
 * object exists and reports not yet reached. Falling after the finish is harmless.
 */
using UnityEngine;

public class KillZoneScript : MonoBehaviour
{
    void Start()
    {
        this.renderer.enabled = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<CharacterMovement>() != null)
        {
            if ((GameObject.Find("Finish") && GameObject.Find("Finish").GetComponent<FinishScript>().ReachedFinished == false) ||
                (GameObject.Find("EndTrigger") && GameObject.Find("EndTrigger").GetComponent<LastLevelFinishScript>().ReachedFinished == false))
                other.GetComponent<CharacterMovement>().Death();
        }
    }
}
