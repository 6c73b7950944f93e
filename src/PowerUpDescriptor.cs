using UnityEngine;

public class PowerUpDescriptor : ScriptableObject {
	public GameObject AnimationPrefab;
	public GameObject ConfigurationPrefab;
}
