/*
 * Saves and restores a container that moves between PointA and PointB over Duration, together with
 * its contents. The constructor records position, rotation and motion settings, and serializes
 * each direct child that carries a SerializableGameObject into ChildObjects; it leaves Children,
 * the peg list, empty. Create builds the container, recreates pegs from Children and then every
 * ChildObjects wrapper under it, applies the motion settings, and only then attaches the container
 * to its parent.
 */
using System.Collections.Generic;
using UnityEngine;

public class MovingContainerObject : GameObjectWrapper {
	public Vector3 PointA;
	public Vector3 PointB;
	public float Duration;
	public List<PegObject> Children;
    public List<GameObjectWrapper> ChildObjects;

    public MovingContainerObject() {
		Children = new List<PegObject>();
        ChildObjects = new List<GameObjectWrapper>();
    }

    public MovingContainerObject (GameObject gameObject) {
		Name = gameObject.name;
		Position = gameObject.transform.position;
		Rotation = gameObject.transform.rotation;

		MovingContainer container = gameObject.GetComponent<MovingContainer> ();
		PointA = container.PointA;
		PointB = container.PointB;
		Duration = container.DurationInSeconds;
		Children = new List<PegObject>();
	    ChildObjects = new List<GameObjectWrapper> ();

		if (gameObject.transform.childCount > 0) {
			AddChildren (gameObject.transform);
		}
	}

	private void AddChildren (Transform children) {
		// Only direct children are visited, and any child without a SerializableGameObject
		// component is left out of the saved data.
		foreach (Transform child in children) {
		    if (child.GetComponent<SerializableGameObject> () != null) {
                ChildObjects.Add (LevelSerialization.Serialize (child.gameObject));
            }
        }
    }

	public override GameObject Create (LevelParams levelParams, GameObject parent, SerializationManager.MakeGameObject makeGameObject) {
		GameObject element = makeGameObject(Name);
		if (element != null) {
			element.transform.position = Position;
			element.transform.rotation = Rotation;
			if (Children.Count > 0) {
				SerializationManager.CreatePegs (Children, element, levelParams, makeGameObject);
			}

		    if (ChildObjects.Count > 0) {
                foreach (GameObjectWrapper child in ChildObjects) {
                    child.Create (levelParams, element, makeGameObject);
                }
            }

			MovingContainer container = element.GetComponent<MovingContainer> ();
			container.PointA = PointA;
			container.PointB = PointB;
			container.DurationInSeconds = Duration;

			// Reparenting last keeps the container's world position, and the children already
			// created under it move along with it.
			if (parent != null) {
				element.transform.parent = parent.transform;
			}
		} else {
			Debug.Log ("Error loading asset: " + Name);
		}
		return element;
	}
}
