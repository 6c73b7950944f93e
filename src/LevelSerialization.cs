using UnityEngine;

public static class LevelSerialization {
	private static readonly IGameObjectSerializer[] serializers = {
		new DefaultSerializers.FallingTimeBombSerializer(),
		new DefaultSerializers.PegsGroupSerializer(),
		new DefaultSerializers.MovingContainerSerializer(),
		new DefaultSerializers.PathContainerSerializer(),
		new DefaultSerializers.PortalSerializer(),
		new DefaultSerializers.TimeBombSerializer(),
		new DefaultSerializers.CannonObstacleSerializer(),
		new DefaultSerializers.BigBallCannonObstacleSerializer(),
		new DefaultSerializers.SurpriseSerializer(),
		new DefaultSerializers.FlowerSerializer(),
		new DefaultSerializers.RepositionContainerSerializer(),
		new DefaultSerializers.WindObstacleSerializer(),
		new DefaultSerializers.MagnetSerializer(),
		new DefaultSerializers.KeyElementSerializer(),
		new DefaultSerializers.KeyPegObstacleSerializer(),
		new DefaultSerializers.PegSerializer(),
		new DefaultSerializers.DefaultSerializer()
	};

	public static IGameObjectSerializer GetSerializer(GameObject gameObject) {
		foreach (IGameObjectSerializer serializer in serializers) {
			if (serializer.CanSerialize(gameObject)) {
				return serializer;
			}
		}
		return null;
	}

	public static GameObjectWrapper Serialize(GameObject gameObject) {
		return GetSerializer(gameObject).Serialize(gameObject);
	}
}
