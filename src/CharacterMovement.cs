using UnityEngine;

/// <summary>
/// The player. Walks along x by the Horizontal axis through its CharacterController, counts the orbs
/// it touches and respawns at GameInfo's spawn position.
/// </summary>
public class CharacterMovement : MonoBehaviour
{
    public float speed = 5f;

    private int direction = 1;
    /// <summary>
    /// 1 or -1, the way the player last moved.
    /// </summary>
    public int Direction
    {
        get { return direction; }
    }

    private int orbsCollected;
    public int OrbsCollected
    {
        get { return orbsCollected; }
    }

    private int orbsInLevel;
    public int OrbsInLevel
    {
        get { return orbsInLevel; }
    }

    private CharacterController controller;

    void Start()
    {
        controller = GetComponent<CharacterController>();

        // GameInfo outlives the reload that Respawn does, so a respawned player starts here.
        transform.position = GameInfo.Instance.SpawnPos;
        GameInfo.Instance.TimesLevelStarted++;

        foreach (GameObject go in FindSceneObjectsOfType(typeof(GameObject)))
        {
            if (go.name == "Orb")
                orbsInLevel++;
        }
    }

    void Update()
    {
        if (GameInfo.Instance.IsPaused == false)
        {
            float move = Input.GetAxis("Horizontal") * speed;
            if (move != 0)
                direction = move > 0 ? 1 : -1;

            controller.Move(new Vector3(move, 0, 0) * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Orb")
        {
            orbsCollected++;
            Destroy(other.gameObject);
        }
    }

    public void Death()
    {
        GameInfo.Instance.Respawn();
    }
}
