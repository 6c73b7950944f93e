/*
 * Captures a magnet's transform, on/off state and force, and restores them onto a newly made
 * object in Create.
 */
using UnityEngine;

public class MagnetObject : GameObjectWrapper {
    public bool TurnedOn;
    public float MagnetForce;

    public MagnetObject() {

    }

    public MagnetObject (GameObject gameObject) {
        Name = gameObject.name;
        Position = gameObject.transform.position;
        Rotation = gameObject.transform.rotation;
        LocalScale = gameObject.transform.localScale;

        Magnet magnet = gameObject.GetComponent<Magnet> ();
        TurnedOn = magnet.TurnedOn;
        MagnetForce = magnet.MagnetForce;
    }

    public override GameObject Create(LevelParams levelParams, GameObject parent, SerializationManager.MakeGameObject makeGameObject) {
        GameObject element = makeGameObject(Name);
        if (element != null) {
            element.transform.position = Position;
            // Parenting keeps the world position set above; scale is then applied locally, while
            // rotation is applied in world space.
            if (parent != null) {
                element.transform.parent = parent.transform;
            }

            element.transform.localScale = LocalScale;
            element.transform.rotation = Rotation;

            Magnet magnet = element.GetComponent<Magnet> ();
            // State is only copied onto the component here; nothing in this method restarts or
            // refreshes the magnet.
            magnet.TurnedOn = TurnedOn;
            magnet.MagnetForce = MagnetForce;
        } else {
            // A missing asset is logged and the null object is returned.
            Debug.Log ("Error loading asset: " + Name);
        }
        return element;
    }
}
