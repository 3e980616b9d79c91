using UnityEngine;

/// <summary>
/// Keeps the camera at the player's position plus distance.
/// </summary>
public class CamScript : MonoBehaviour
{
    public Vector3 distance = new Vector3(0, 2, -10);

    void Update()
    {
        transform.position = GameObject.Find("Player").transform.position + distance;
    }
}
