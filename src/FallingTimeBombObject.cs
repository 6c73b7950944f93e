/*
 * Snapshot of a falling time bomb: the constructor copies the transform and the bomb's Turns count
 * from a live object, and Create rebuilds the bomb from that data through the supplied factory.
 */
using UnityEngine;

public class FallingTimeBombObject : GameObjectWrapper {
    public int Turns;

    public FallingTimeBombObject() {
        
    }

    public FallingTimeBombObject (GameObject gameObject) {
            Name = gameObject.name;
            Position = gameObject.transform.position;
            Rotation = gameObject.transform.rotation;
            LocalScale = gameObject.transform.localScale;

            FallingTimeBomb fallingTimeBomb = gameObject.GetComponent<FallingTimeBomb> ();
            Turns = fallingTimeBomb.Turns;
        }

    public override GameObject Create(LevelParams levelParams, GameObject parent, SerializationManager.MakeGameObject makeGameObject) {
        // makeGameObject resolves the saved name to a new object; a null result is logged and
        // returned as null.
        GameObject element = makeGameObject(Name);
        if (element != null) {
            element.transform.position = Position;

            FallingTimeBomb fallingTimeBomb = element.GetComponent<FallingTimeBomb> ();

            if (parent != null) {
                element.transform.parent = parent.transform;
            }
            fallingTimeBomb.Turns = Turns;
            // Turns is assigned before UpdateTurns runs, so the refresh sees the restored count.
            fallingTimeBomb.UpdateTurns ();
        } else {
            Debug.Log ("Error loading asset: " + Name);
        }
        return element;
    }
}
