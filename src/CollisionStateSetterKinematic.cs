/*
 * Toggles collision like its base and also makes the rigidbody kinematic when not collidable; with
 * ShouldSetCollider false the trigger flag is left alone.
 */
using UnityEngine;

public class CollisionStateSetterKinematic : CollisionStateSetter
{
    public bool ShouldSetCollider = true;

    public override void SetCollisionState(bool isCollidable)
    {
        if (ShouldSetCollider)
        {
            GetComponent<Collider2D>().isTrigger = !isCollidable;
        }
        this.GetComponent<Rigidbody2D>().isKinematic = !isCollidable;
    }

}
