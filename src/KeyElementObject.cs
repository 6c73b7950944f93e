/*
 * Saves and restores a key element's transform and KeyType; Create places the new object, parents
 * it, then applies scale, rotation and the key type before asking the component to redraw its
 * sprite.
 */
using UnityEngine;

public class KeyElementObject : GameObjectWrapper {
    public KeyType KeyType;

    public KeyElementObject() {
    
    }

    public KeyElementObject (GameObject gameObject) {
        Name = gameObject.name;
        Position = gameObject.transform.position;
        Rotation = gameObject.transform.rotation;
        LocalScale = gameObject.transform.localScale;

        KeyElement keyElement = gameObject.GetComponent<KeyElement> ();
        KeyType = keyElement.KeyType;
    }

    public override GameObject Create(LevelParams levelParams, GameObject parent, SerializationManager.MakeGameObject makeGameObject) {
        GameObject element = makeGameObject(Name);
        if (element != null) {
            element.transform.position = Position;
            // Parenting after the position is set keeps the world position, while scale and
            // rotation are then applied as local values relative to that parent.
            if (parent != null) {
                element.transform.parent = parent.transform;
            }
            element.transform.localScale = LocalScale;
            element.transform.localRotation = Rotation;
            KeyElement keyElement = element.GetComponent<KeyElement> ();
            keyElement.KeyType = KeyType;
            keyElement.RefreshSprite ();
        } else {
            Debug.Log ("Error loading asset: " + Name);
        }
        return element;
    }
}
