using UnityEngine;

public class LaserTrajectoryData {
	public LaserTrajectoryData(GameObject gameObject, Vector2 position) {
		GameObject = gameObject;
		Position = position;
	}

	public GameObject GameObject { get; private set; }
	public Vector2 Position { get; private set; }
}
