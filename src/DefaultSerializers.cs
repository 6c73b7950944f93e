/*
 * Supplies one IGameObjectSerializer per kind of level element, and each one follows the same
 * three steps. CanSerialize decides whether a scene GameObject belongs to that kind, Serialize
 * turns it into a GameObjectWrapper snapshot, and AppendToLevel files that wrapper into the
 * matching list of a LevelObject. Most kinds are recognised by an exact GameObject name, while
 * PegSerializer looks for Pinn, Bumper or Rubber components and DefaultSerializer accepts
 * anything. AppendToLevel must receive the wrapper made by the same serializer's Serialize,
 * because most of them cast it to a concrete wrapper type before adding it.
 */
using UnityEngine;

public static class DefaultSerializers {
    /// <summary>
    /// Catch-all serializer that stores any GameObject as a peg; the cast in AppendToLevel relies
    /// on PegObject.MakePegObject returning a PegObject.
    /// </summary>
    public class DefaultSerializer : IGameObjectSerializer {

        public bool CanSerialize(GameObject gameObject) {
            // There is no test at all, so any object passed here is handled as a peg, whatever
            // components it has.
            return true;
        }

        public GameObjectWrapper Serialize (GameObject gameObject) {
            return PegObject.MakePegObject(gameObject);
        }

        public void AppendToLevel (GameObjectWrapper serializedObject, LevelObject levelObject) {
            // Throws InvalidCastException if given a wrapper that is not a PegObject.
            levelObject.Pegs.Add((PegObject)serializedObject);   
        }

    }

    public class FallingTimeBombSerializer : IGameObjectSerializer {
        public bool CanSerialize(GameObject gameObject) {
            // The name must match exactly and is case-sensitive, so a copy Unity names
            // "FallingTimeBomb (1)" or "FallingTimeBomb(Clone)" is not recognised.
            return gameObject.name == "FallingTimeBomb";
        }

        public GameObjectWrapper Serialize(GameObject gameObject) {
            return new FallingTimeBombObject (gameObject);
        }

        public void AppendToLevel(GameObjectWrapper serializedObject, LevelObject levelObject) {
            // The wrapper goes into the untyped LevelElements list rather than a typed list, so no
            // cast is needed here.
            levelObject.LevelElements.Add(serializedObject);
        }
    }

    public class PegsGroupSerializer : IGameObjectSerializer {
        public bool CanSerialize(GameObject gameObject) {
            return gameObject.name == "Pegs_Group";
        }

        public GameObjectWrapper Serialize(GameObject gameObject) {
            // This wrapper is built through a static factory method rather than a constructor.
            return PegsGroupObject.MakePegsGroupObject (gameObject);
        }

        public void AppendToLevel(GameObjectWrapper serializedObject, LevelObject levelObject) {
            levelObject.LevelElements.Add(serializedObject);
        }
    }

    public class MovingContainerSerializer : IGameObjectSerializer {
        public bool CanSerialize(GameObject gameObject) {
            return gameObject.name == "MovingContainer";
        }

        public GameObjectWrapper Serialize(GameObject gameObject) {
           return new MovingContainerObject (gameObject);
        }

        public void AppendToLevel(GameObjectWrapper serializedObject, LevelObject levelObject) {
            // MovingContainerObject carries its own peg Children, which
            // LevelObject.GetRandomizablePegs later scans.
            levelObject.Containers.Add((MovingContainerObject)serializedObject);
        }
    }

    public class PathContainerSerializer : IGameObjectSerializer {
        public bool CanSerialize(GameObject gameObject) {
            return gameObject.name == "PathContainer";
        }

        public GameObjectWrapper Serialize (GameObject gameObject) {
            return new PathContainerObject (gameObject);
        }

        public void AppendToLevel(GameObjectWrapper serializedObject, LevelObject levelObject) {
            // PathContainers is also scanned by LevelObject.GetRandomizablePegs for pegs nested in
            // each container.
            levelObject.PathContainers.Add((PathContainerObject)serializedObject);
        }
    }

    public class PortalSerializer : IGameObjectSerializer {
        public bool CanSerialize(GameObject gameObject) {
            return gameObject.name == "Portal";
        }

        public GameObjectWrapper Serialize (GameObject gameObject) {
            return new PortalObject (gameObject);
        }

        public void AppendToLevel(GameObjectWrapper serializedObject, LevelObject levelObject) {
            levelObject.Portals.Add((PortalObject)serializedObject);
        }
    }

    public class TimeBombSerializer : IGameObjectSerializer {
        public bool CanSerialize (GameObject gameObject) {
            return gameObject.name == "TimeBomb";
        }

        public void Serialize (GameObject gameObject, LevelObject levelObject) {
        }

        public GameObjectWrapper Serialize(GameObject gameObject) {
            return new TimeBombObject (gameObject);
        }

        public void AppendToLevel(GameObjectWrapper serializedObject, LevelObject levelObject) {
            levelObject.TimeBombs.Add((TimeBombObject)serializedObject);
        }
    }

    public class CannonObstacleSerializer : IGameObjectSerializer {
        public bool CanSerialize(GameObject gameObject) {
            return gameObject.name == "CannonObstacle";
        }

        public GameObjectWrapper Serialize(GameObject gameObject) {
            return new CannonObstacleObject (gameObject);
        }

        public void AppendToLevel(GameObjectWrapper serializedObject, LevelObject levelObject) {
            levelObject.CannonObstacles.Add((CannonObstacleObject)serializedObject);
        }
    }
    public class PegSerializer : IGameObjectSerializer {

        public bool CanSerialize(GameObject gameObject) {
            // Recognised by component rather than by name: any one of the three peg components is
            // enough, so a peg object's name does not matter.
            return gameObject.GetComponent<Pinn>() != null ||
                    gameObject.GetComponent<Bumper>() != null ||
                   gameObject.GetComponent<Rubber>() != null;
        }

        public GameObjectWrapper Serialize (GameObject gameObject) {
            // Uses the same conversion as DefaultSerializer, so both produce PegObject wrappers
            // for the Pegs list.
            return PegObject.MakePegObject(gameObject);
        }

        public void AppendToLevel (GameObjectWrapper serializedObject, LevelObject levelObject) {
            levelObject.Pegs.Add((PegObject)serializedObject);   
        }
    }

    public class SurpriseSerializer : IGameObjectSerializer {

        public bool CanSerialize(GameObject gameObject) {
            return gameObject.name == "Surprise";
        }

        public GameObjectWrapper Serialize (GameObject gameObject) {
            return new SurpriseObject (gameObject);
        }

        public void AppendToLevel (GameObjectWrapper serializedObject, LevelObject levelObject) {
            levelObject.Surprises.Add((SurpriseObject)serializedObject);   
        }
    }
        
    public class FlowerSerializer : IGameObjectSerializer {

        public bool CanSerialize(GameObject gameObject) {
            return gameObject.name == "Flower";
        }

        public GameObjectWrapper Serialize (GameObject gameObject) {
            // FlowerObject's constructor in turn serializes the flower's child obstacle, so one
            // call here yields a nested wrapper.
            return new FlowerObject (gameObject);
        }

        public void AppendToLevel (GameObjectWrapper serializedObject, LevelObject levelObject) {
            levelObject.Flowers.Add((FlowerObject)serializedObject);   
        }
    }

    public class RepositionContainerSerializer : IGameObjectSerializer {
        public bool CanSerialize(GameObject gameObject) {
            return gameObject.name == "RepositionContainer";
        }

        public GameObjectWrapper Serialize(GameObject gameObject) {
            return new RepositionContainerObject (gameObject);
        }

        public void AppendToLevel(GameObjectWrapper serializedObject, LevelObject levelObject) {
            levelObject.RepositionContainers.Add((RepositionContainerObject)serializedObject);
        }
    }

    public class WindObstacleSerializer : IGameObjectSerializer {

        public bool CanSerialize(GameObject gameObject) {
            return gameObject.name == "WindObstacle";
        }

        public GameObjectWrapper Serialize(GameObject gameObject) {
           return new WindObstacleObject (gameObject);
        }

        public void AppendToLevel(GameObjectWrapper serializedObject, LevelObject levelObject) {
            levelObject.WindObstacles.Add((WindObstacleObject)serializedObject);
        }
    }

    public class MagnetSerializer : IGameObjectSerializer {
        public bool CanSerialize(GameObject gameObject) {
            return gameObject.name == "Magnet";
        }

        public GameObjectWrapper Serialize(GameObject gameObject) {
            return new MagnetObject (gameObject);
        }

        public void AppendToLevel(GameObjectWrapper serializedObject, LevelObject levelObject) {
            levelObject.Magnets.Add((MagnetObject)serializedObject);
        }
    }

    public class KeyElementSerializer : IGameObjectSerializer {
        public bool CanSerialize(GameObject gameObject) {
            return gameObject.name == "KeyElement";
        }

        public GameObjectWrapper Serialize(GameObject gameObject) {
            return new KeyElementObject (gameObject);
        }

        public void AppendToLevel(GameObjectWrapper serializedObject, LevelObject levelObject) {
            // Key elements and key peg obstacles both land in LevelElements, where the wrapper's
            // runtime type and Name tell them apart.
            levelObject.LevelElements.Add(serializedObject);
        }
    }

    public class KeyPegObstacleSerializer : IGameObjectSerializer {
        public bool CanSerialize(GameObject gameObject) {
            return gameObject.name == "KeyPegObstacle";
        }

        public GameObjectWrapper Serialize(GameObject gameObject) {
            return new KeyPegObstacleObject (gameObject);
        }

        public void AppendToLevel(GameObjectWrapper serializedObject, LevelObject levelObject) {
            levelObject.LevelElements.Add(serializedObject);
        }
    }

    public class BigBallCannonObstacleSerializer : IGameObjectSerializer {
        public bool CanSerialize(GameObject gameObject) {
            return gameObject.name == "BigBallCannonObstacle";
        }

        public GameObjectWrapper Serialize(GameObject gameObject) {
            // Matched by its own name but wrapped as a CannonObstacleObject, the same wrapper type
            // CannonObstacleSerializer uses; it goes to LevelElements instead of CannonObstacles.
            return new CannonObstacleObject (gameObject);
        }

        public void AppendToLevel(GameObjectWrapper serializedObject, LevelObject levelObject) {
            levelObject.LevelElements.Add(serializedObject);
        }
    }
}
