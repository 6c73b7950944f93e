/*
 * Saves and restores a flower element together with the single obstacle nested inside it. The
 * constructor copies the timing settings from the Flower component and serializes the first child
 * of ChildObstacle through the serializer LevelSerialization picks for it. Create applies those
 * settings to a fresh flower, removes the child its prefab already carries, and then rebuilds the
 * saved child under ChildObstacle.
 */
using System;
using UnityEngine;

public class FlowerObject : GameObjectWrapper {
    public bool StartVisible;
    public float VisibleTime;
    public float HiddenTime;
    public float DelayTime;
    public bool IsWhite;
    public Flower.ChildType ChildObstacleType;
    public GameObjectWrapper Child;

    public FlowerObject() {
        
    }

    public FlowerObject (GameObject gameObject) {
        Name = gameObject.name;
        Position = gameObject.transform.position;
        Rotation = gameObject.transform.rotation;
        LocalScale = gameObject.transform.localScale;

        Flower flower = gameObject.GetComponent<Flower> ();
        StartVisible = flower.StartVisible;
        VisibleTime = flower.VisibleTime;
        HiddenTime = flower.HiddenTime;
        DelayTime = flower.DelayTime;
        IsWhite = flower.IsWhite;
        ChildObstacleType = flower.ChildObstacleType;

        // Only the child at index 0 is captured; GetChild(0) throws when ChildObstacle has no
        // children.
        GameObject child = flower.ChildObstacle.GetChild(0).gameObject;
        Child = LevelSerialization.GetSerializer (child).Serialize (child);
    }

    public override GameObject Create(LevelParams levelParams, GameObject parent, SerializationManager.MakeGameObject makeGameObject) {
        GameObject element = makeGameObject(Name);
        if (element != null) {
            element.transform.position = Position;

            Flower flower = element.GetComponent<Flower> ();

            if (parent != null) {
                element.transform.parent = parent.transform;
            }

            // A zero vector is treated as no saved scale, so the prefab keeps its own scale rather
            // than shrinking to nothing.
            if (LocalScale != Vector3.zero) {
                element.transform.localScale = LocalScale;
            }

            flower.StartVisible = StartVisible;
            flower.VisibleTime = VisibleTime;
            flower.HiddenTime = HiddenTime;
            flower.DelayTime = DelayTime;
            flower.IsWhite = IsWhite;
            flower.ChildObstacleType = ChildObstacleType;

            if (flower.ChildObstacle.childCount > 0) {
                // Destroy cannot be used outside play mode, so the editor path removes the
                // prefab's child at once; in play mode Destroy defers the removal to the end of
                // the frame.
                if(Application.isEditor && !Application.isPlaying) {
                    UnityEngine.Object.DestroyImmediate (flower.ChildObstacle.GetChild (0).gameObject);
                } else {
                    UnityEngine.Object.Destroy (flower.ChildObstacle.GetChild (0).gameObject);
                }
            }

            // The rebuilt child is parented to ChildObstacle and takes the place of the child
            // removed above.
            Child.Create (levelParams, flower.ChildObstacle.gameObject, makeGameObject);
        } else {
            Debug.LogError ("Error loading asset: " + Name);
        }
        return element;
    }
}
