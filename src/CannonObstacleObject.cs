using UnityEngine;

public class CannonObstacleObject : GameObjectWrapper {
	public float StartAngle;
	public float RotationSpeed;

	public CannonObstacleObject() {
	}

	public CannonObstacleObject(GameObject gameObject) {
		Name = gameObject.name;
		Position = gameObject.transform.position;
		Rotation = gameObject.transform.rotation;
		LocalScale = gameObject.transform.localScale;

		CannonObstacle cannon = gameObject.GetComponent<CannonObstacle>();
		StartAngle = cannon.StartAngle;
		RotationSpeed = cannon.RotationSpeed;
	}

	public override GameObject Create(LevelParams levelParams, GameObject parent, SerializationManager.MakeGameObject makeGameObject) {
		GameObject element = makeGameObject(Name);
		if (element != null) {
			element.transform.position = Position;
			if (parent != null) {
				element.transform.parent = parent.transform;
			}
			element.transform.localScale = LocalScale;
			element.transform.localRotation = Rotation;

			CannonObstacle cannon = element.GetComponent<CannonObstacle>();
			cannon.StartAngle = StartAngle;
			cannon.RotationSpeed = RotationSpeed;
		} else {
			Debug.Log("Error loading asset: " + Name);
		}
		return element;
	}
}
