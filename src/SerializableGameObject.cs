using UnityEngine;

/// <summary>
/// Marker only: the group and path containers save a child only when it has this component.
/// </summary>
[ExecuteInEditMode]
/// <summary>
/// Marks this game object to be serialized and deserialized during
/// level loading and level save to json functions.
/// </summary>
public class SerializableGameObject : MonoBehaviour {
}
