/*
 * Captures a RepositionPowerUpContainer and the objects it moves. For each child it stores the
 * serialized data alongside two sets of local position, rotation and scale, and it can rebuild the
 * container from that data. The constructor walks the component's Children and fills seven lists
 * in step. Create parents and scales the new container and copies its settings. It then recreates
 * each child under the container and pairs it again with the transforms stored at the same index.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The RepositionContainerObject has generic asset and the asset specific data has to be
/// added to it to be stored in json. It has the most basic properties of a game object,
/// allows for serializing and deserializing game objects.
/// </summary>
public class RepositionContainerObject : GameObjectWrapper {
  /// <summary>
  /// The default remains when the JSON leaves this field out, because the initialiser runs before
  /// the deserializer fills fields.
  /// </summary>
  public float RepositionTime = 1.0f;
  public RepositionPowerUpContainer.PositionStates StartPosition;
  public int ContainerID;
  
  /// <summary>
  /// Child and the six transform lists are parallel: entry i in each one describes the same child,
  /// so all seven lists must keep equal lengths.
  /// </summary>
  public List<GameObjectWrapper> Child;
  public List<Vector3> LocalPosition1;
  public List<Vector3> LocalRotation1;
  public List<Vector3> LocalScale1;
  public List<Vector3> LocalPosition2;
  public List<Vector3> LocalRotation2;
  public List<Vector3> LocalScale2;
  
  public RepositionContainerObject() {
  }
    
  public RepositionContainerObject(GameObject gameObject) 
  {
    Name = gameObject.name;
    Position = gameObject.transform.position;
    Rotation = gameObject.transform.rotation;
    LocalScale = gameObject.transform.localScale;
    
    //certain container specific props
    RepositionPowerUpContainer moveablePegContainer = gameObject.GetComponent<RepositionPowerUpContainer>();

    StartPosition = moveablePegContainer.StartPosition;
    ContainerID = moveablePegContainer.ContainerID;
    RepositionTime = moveablePegContainer.RepositionTime;
    
    Child = new List<GameObjectWrapper>();
    LocalPosition1 = new List<Vector3>();
    LocalRotation1 = new List<Vector3>();
    LocalScale1 = new List<Vector3>();
    LocalPosition2 = new List<Vector3>();
    LocalRotation2 = new List<Vector3>();
    LocalScale2 = new List<Vector3>();
    
    for (int i = 0; i < moveablePegContainer.Children.Count; ++i) {

      GameObject childGameObject = moveablePegContainer.Children[i].Child.gameObject;
      // Each child is serialized by whichever serializer LevelSerialization picks for it, so it
      // can be any wrapped kind of object.
      Child.Add(LevelSerialization.GetSerializer(childGameObject).Serialize(childGameObject));
      
      LocalPosition1.Add(moveablePegContainer.Children[i].LocalPosition1);
      LocalRotation1.Add(moveablePegContainer.Children[i].LocalRotation1);
      LocalScale1.Add(moveablePegContainer.Children[i].LocalScale1);
      LocalPosition2.Add(moveablePegContainer.Children[i].LocalPosition2);
      LocalRotation2.Add(moveablePegContainer.Children[i].LocalRotation2);
      LocalScale2.Add(moveablePegContainer.Children[i].LocalScale2);
    }
  }
  
  public override GameObject Create(LevelParams levelParams, GameObject parent, SerializationManager.MakeGameObject makeGameObject) 
  {
    
    GameObject gameObject = makeGameObject(Name);

    if (gameObject != null) {
      gameObject.transform.position = Position;
      gameObject.transform.rotation = Rotation;
      
      RepositionPowerUpContainer movablePegContainer = gameObject.GetComponent<RepositionPowerUpContainer>();
      
      if (parent != null) {
        gameObject.transform.parent = parent.transform;
      }
      // Assigned after parenting, because setting a parent makes Unity adjust local scale to keep
      // the world scale. This line replaces that adjusted value with the saved one.
      gameObject.transform.localScale = LocalScale;
      
      movablePegContainer.StartPosition = StartPosition;
      movablePegContainer.ContainerID = ContainerID;
      movablePegContainer.RepositionTime = RepositionTime;
      
      // Replaces any list the prefab carried, so only the children rebuilt here are moved.
      movablePegContainer.Children = new List<RepositionPowerUpContainer.RTransform>();

      for (int i = 0; i < Child.Count; ++i)
      {
        // RTransform is a value type filled field by field, and Add stores a copy of it, so one
        // variable can be reused on every pass.
        RepositionPowerUpContainer.RTransform temp;
        GameObject childObject = Child[i].Create(levelParams, gameObject, makeGameObject);
        // A child the factory could not build is dropped, but i still advances, so later children
        // keep their own transforms. For example, if child 1 fails, child 2 still reads
        // LocalPosition1[2].
        if (childObject == null) {
          continue;
        }
        temp.Child = childObject.transform;
        temp.LocalPosition1 = LocalPosition1[i];
        temp.LocalRotation1 = LocalRotation1[i];
        temp.LocalScale1 = LocalScale1[i];
        temp.LocalPosition2 = LocalPosition2[i];
        temp.LocalRotation2 = LocalRotation2[i];
        temp.LocalScale2 = LocalScale2[i];
        
        movablePegContainer.Children.Add(temp); 
      }
    } else {
      Debug.LogError("Error loading asset: " + Name);
    }
    return gameObject;
  }
}
