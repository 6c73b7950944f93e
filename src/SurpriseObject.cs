using UnityEngine;

public class SurpriseObject : GameObjectWrapper {
	public SurpriseObject() {
	}

	public SurpriseObject(GameObject gameObject) {
		Name = gameObject.name;
		Position = gameObject.transform.position;
		Rotation = gameObject.transform.rotation;
		LocalScale = gameObject.transform.localScale;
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
		} else {
			Debug.Log("Error loading asset: " + Name);
		}
		return element;
	}
}
