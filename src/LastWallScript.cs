/*
 * A wall that breaks only for a character holding every orb in the level, leaving an explosion
 * prefab in its place. A character short of orbs dies, and other colliders are ignored.
 */
using UnityEngine;

public class LastWallScript : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<CharacterMovement>() && other.GetComponent<CharacterMovement>().OrbsCollected == other.GetComponent<CharacterMovement>().OrbsInLevel)
        {
            GameObject lastWallExplosion = (GameObject)Instantiate(Resources.Load("LastWallExploding"), transform.position, Quaternion.identity);
            print(lastWallExplosion.name);
            Destroy(gameObject);
        }
        else if (other.GetComponent<CharacterMovement>())
        {
            other.GetComponent<CharacterMovement>().Death();
        }
    }
}
