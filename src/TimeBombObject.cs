using UnityEngine;

public class TimeBombObject : GameObjectWrapper {
	public int Turns;

	public TimeBombObject() {
	}

	public TimeBombObject(GameObject gameObject) {
		Name = gameObject.name;
		Position = gameObject.transform.position;
		Rotation = gameObject.transform.rotation;
		LocalScale = gameObject.transform.localScale;

		TimeBomb timeBomb = gameObject.GetComponent<TimeBomb>();
		Turns = timeBomb.Turns;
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

			TimeBomb timeBomb = element.GetComponent<TimeBomb>();
			timeBomb.Turns = Turns;
			timeBomb.UpdateTurns();
		} else {
			Debug.Log("Error loading asset: " + Name);
		}
		return element;
	}
}
