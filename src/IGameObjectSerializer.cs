using UnityEngine;

public interface IGameObjectSerializer {
	bool CanSerialize(GameObject gameObject);

	GameObjectWrapper Serialize(GameObject gameObject);

	void AppendToLevel(GameObjectWrapper serializedObject, LevelObject levelObject);
}
