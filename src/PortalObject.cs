using UnityEngine;
/// <summary>
/// The PortalObject has generic asset and the asset specific data has to be
/// added to it to be stored in json. It has the most basic properties of a game object,
/// allows for serializing and deserializing game objects.
/// </summary>
public class PortalObject :  GameObjectWrapper  {
    public string PortalName;
    public string TargetPortalName;
    public PortalObject() {
    }
    
  /// <summary>
  /// Creates an instance of PortalObject.
  /// </summary>
  /// <param name="gameObject">The GameObject the instance should represent.</param>
  ///<exception cref="System.ArgumentException">PortalName cannot be empty!</exception>
  ///<exception cref="System.ArgumentNullException">Portal Target must be set!</exception>
  public PortalObject(GameObject gameObject) 
  {
    Name = gameObject.name;
    Position = gameObject.transform.position;
    Rotation = gameObject.transform.rotation;
    LocalScale = gameObject.transform.localScale;
    
    // Portal specific
    Portal portal = gameObject.GetComponent<Portal>();

    // Validate
    if (string.IsNullOrEmpty(portal.PortalName)) {
      throw new System.ArgumentException("PortalName cannot be empty!", "PortalName");
    }
    if (portal.Target == null) {
      throw new System.ArgumentNullException("Target", "Portal Target must be set!");
    }
    
    // The target is stored by name because an object reference cannot go into JSON. The checks
    // above make sure both names exist for FixObjectReferences to link on load.
    PortalName = portal.PortalName;
    TargetPortalName = portal.Target.PortalName;
  }

  public override GameObject Create(LevelParams levelParams, GameObject parent, SerializationManager.MakeGameObject makeGameObject) 
  {
    GameObject gameObject = makeGameObject(Name);
    if (gameObject != null) {
      gameObject.transform.position = Position;
      gameObject.transform.rotation = Rotation;
      
      //Portal specific component
      Portal portal = gameObject.GetComponent<Portal>();
    
      portal.PortalName = PortalName;
      // Target is left for FixObjectReferences, because the target portal may not be created yet.
      portal.TargetPortalName = TargetPortalName;
      
      if (parent != null) {
        gameObject.transform.parent = parent.transform;
      }
      // Applied after parenting, so the saved scale is treated as local to parent.
      gameObject.transform.localScale = LocalScale;
    } else {
      Debug.Log("Error loading asset: " + Name);
    }
    return gameObject;
  }
}
