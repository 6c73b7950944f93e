using UnityEngine;

/// <summary>
/// Disables the colliders of the peg.  I attach this to the peg sprites instead of the pegs themselves because the rigidbody
/// needs to stay awake no matter what.  However, a peg will get hit and still have the change to be destroyed, and if so
/// I don't want any hanging colliders out of view to still collide.
/// </summary>
public class ColliderDisabler : MonoBehaviour {
	/// <summary>
	/// Filled in Start with the BoxColliders on this object and its parents. Other collider types
	/// are never toggled.
	/// </summary>
	Collider[] colliders;
	
	// Use this for initialization
	void Start () {
		//cache the colliders
		colliders = GetComponentsInParent<BoxCollider>();
	}
	
	//I'm using On Become Visible/Invisible because this component is attached to the child sprites and those are strictly visible/invisible
	void OnBecameVisible () {
		for(int i=0; i < colliders.Length; i++)
			colliders[i].enabled = true;
	}
	
	void OnBecameInvisible () {
		for(int i=0; i < colliders.Length; i++)
			colliders[i].enabled = false;
	}
}
