/*
 * Toggles Player collisions with this lattice: SandThroughLattice turns them off,
 * PlayerThroughLattice turns them back on.
 */
using UnityEngine;

public class LatticeScript : MonoBehaviour {
    public void SandThroughLattice()
    {
        Physics.IgnoreCollision(collider, GameObject.Find("Player").collider, true);
    }

    public void PlayerThroughLattice()
    {
        Physics.IgnoreCollision(collider, GameObject.Find("Player").collider, false);
    }
}
