/*
 * Destroys any object whose collider enters this 3D trigger.
 */
using UnityEngine;

public class BucketInternal : MonoBehaviour {
    void OnTriggerEnter(Collider other) {
        Destroy(other.gameObject);
    }
}
