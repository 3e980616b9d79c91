/*
 * Writes the player's orb progress to this object's TextMesh every frame, for example 7/12.
 */
using UnityEngine;

public class LastWallCounterScript : MonoBehaviour {

    TextMesh textMesh;
    CharacterMovement player;

	void Start ()
    {
        player = GameObject.Find("Player").GetComponent<CharacterMovement>();
        textMesh = GetComponent<TextMesh>();
	}
	
	void Update ()
    {
        textMesh.text = player.OrbsCollected + "/" + player.OrbsInLevel;
	}
}
