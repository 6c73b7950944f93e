/*
 * Makes the object's 2D collider either solid or a pass-through trigger on request.
 */
using UnityEngine;

public class CollisionStateSetter : MonoBehaviour
{

    public virtual void SetCollisionState(bool isCollidable)
    {
        GetComponent<Collider2D>().isTrigger = !isCollidable;
    }
}
