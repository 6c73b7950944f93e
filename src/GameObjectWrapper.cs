using UnityEngine;

public abstract class GameObjectWrapper {
	public string Name;
	public Vector3 Position;
	public Quaternion Rotation = Quaternion.identity;
	public Vector3 LocalScale = Vector3.one;

	public abstract GameObject Create(LevelParams levelParams, GameObject parent, SerializationManager.MakeGameObject makeGameObject);
}
