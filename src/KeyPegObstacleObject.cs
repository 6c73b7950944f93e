/*
 * Follows the same save-and-restore pattern for a KeyPegObstacle: its transform and KeyType are
 * captured from a live object and written back onto a freshly made one.
 */
using UnityEngine;

public class KeyPegObstacleObject : GameObjectWrapper {
    public KeyType KeyType;

    public KeyPegObstacleObject() {
    
    }

    public KeyPegObstacleObject (GameObject gameObject) {
        Name = gameObject.name;
        Position = gameObject.transform.position;
        Rotation = gameObject.transform.rotation;
        LocalScale = gameObject.transform.localScale;

        KeyPegObstacle keyPegObstacle = gameObject.GetComponent<KeyPegObstacle> ();
        KeyType = keyPegObstacle.KeyType;
    }

    public override GameObject Create(LevelParams levelParams, GameObject parent, SerializationManager.MakeGameObject makeGameObject) {
        // A missing asset is only logged; the null is still returned to the caller.
        GameObject element = makeGameObject(Name);
        if (element != null) {
            element.transform.position = Position;
            if (parent != null) {
                element.transform.parent = parent.transform;
            }
            element.transform.localScale = LocalScale;
            element.transform.localRotation = Rotation;
            KeyPegObstacle keyPegObstacle = element.GetComponent<KeyPegObstacle> ();
            keyPegObstacle.KeyType = KeyType;
            // RefreshSprite runs last, after KeyType is assigned, so the displayed sprite matches
            // the restored key.
            keyPegObstacle.RefreshSprite ();
        } else {
            Debug.Log ("Error loading asset: " + Name);
        }
        return element;
    }
}
