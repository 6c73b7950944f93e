/*
 * Converts a scene object that carries a PathContainer into plain data for JSON, and rebuilds it
 * from that data. The GameObject constructor copies the name, world pose, cycle duration, loop and
 * ease types as enum names, path nodes and straight-line flag. It also serializes each direct
 * child marked with SerializableGameObject through LevelSerialization. Create works the other way
 * through the supplied factory: it builds pegs, other child objects and peg groups under the new
 * object first, then restores the path settings, and finally attaches the object to its parent.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Model;

/// <summary>
/// The PathContainerObject has generic asset and the asset specific data has to be
/// added to it to be stored in json. It has the most basic properties of a game object,
/// allows for serializing and deserializing game objects.
/// </summary>
public class PathContainerObject : GameObjectWrapper {
  
  /// <summary>
  /// The default of 2 remains when the JSON leaves this field out, because the deserializer fills
  /// fields only after the parameterless constructor has run.
  /// </summary>
  public float CycleDuration = 2;
  
  /// <summary>
  /// Stored as enum member names so Create can parse them back. Parsing ignores case, and a name
  /// that matches no member makes Enum.Parse throw.
  /// </summary>
  public string LoopType;
  public string EaseType;
  
  public List<Vector3> Nodes;
  public bool ForceStraightLinePath;
  
  //The pegs the PPC contains. Pegs are always direct children of the PathContainer.
  public List<PegObject> Children;
  public List<PegsGroupObject> PegsGroupChildren;
  public List<GameObjectWrapper> ChildObjects;
  
  public PathContainerObject() 
  {
    Children = new List<PegObject>();
    PegsGroupChildren = new List<PegsGroupObject>();
    ChildObjects = new List<GameObjectWrapper>();
  }
  
  public PathContainerObject(GameObject gameObject) 
  {
    Name = gameObject.name;
    Position = gameObject.transform.position;
    Rotation = gameObject.transform.rotation;
    
    //Path Container specific
    PathContainer pathContainer = gameObject.GetComponent<PathContainer>();
    
    CycleDuration = pathContainer.CycleDuration;
    
    this.LoopType = pathContainer.LoopType.ToString();
    this.EaseType = pathContainer.EaseType.ToString();
    
    Nodes = pathContainer.DummyPath.nodes;
    ForceStraightLinePath = pathContainer.DummyPath.forceStraightLinePath;
    
    Children = new List<PegObject>();
    PegsGroupChildren = new List<PegsGroupObject>();
    ChildObjects = new List<GameObjectWrapper>();
    
    //Children
    if (gameObject.transform.childCount > 0) {
      // Only ChildObjects is filled here. Children and PegsGroupChildren stay empty for objects
      // captured from the scene and get entries only from JSON.
      AddChildren(gameObject.transform);
    }
  }
  
  private void AddChildren(Transform children) 
  {
    foreach (Transform child in children) {
      if (child.GetComponent<SerializableGameObject>() != null) {
        ChildObjects.Add(LevelSerialization.Serialize(child.gameObject));
      }
    }
  }
  
  public override GameObject Create(LevelParams levelParams, GameObject parent, SerializationManager.MakeGameObject makeGameObject) 
  {
    GameObject gameObject = makeGameObject(Name);
    if (gameObject != null) {
      gameObject.transform.position = Position;
      gameObject.transform.rotation = Rotation;
      
      // Set children
      if (Children.Count > 0) {
        foreach (PegObject peg in Children) {
          peg.Create(levelParams, gameObject, makeGameObject);
        }
      }
      if (ChildObjects.Count > 0) {
        foreach (GameObjectWrapper child in ChildObjects) {
          child.Create(levelParams, gameObject, makeGameObject);
        }
      }
      if (PegsGroupChildren.Count > 0) {
        foreach (PegsGroupObject pegsGroup in PegsGroupChildren) {
          // Null entries, such as a JSON null in the array, are skipped.
          if (pegsGroup == null) {
            continue;
          }

          pegsGroup.Create(levelParams, gameObject, makeGameObject);
        }
      }
      
      //Path Container specific
      PathContainer pathContainer = gameObject.GetComponent<PathContainer>();
      
      // makeGameObject must return an object that has a PathContainer component, because this
      // component is used without a null check.
      pathContainer.CycleDuration = CycleDuration;
      
      pathContainer.LoopType = (GoLoopType) System.Enum.Parse(typeof(GoLoopType), LoopType, true);
      pathContainer.EaseType = (GoEaseType) System.Enum.Parse(typeof(GoEaseType), EaseType, true);
      
      pathContainer.DummyPath.nodes = Nodes;
      pathContainer.DummyPath.forceStraightLinePath = ForceStraightLinePath;
      
      // Parenting comes last. Unity keeps world position and rotation when transform.parent is
      // assigned, so the world values set above survive.
      if (parent != null) {
        gameObject.transform.parent = parent.transform;
      }
    } else {
      // A factory failure is only logged, and the null result is still returned to the caller.
      Debug.Log("Error loading asset: " + Name);
    }
    return gameObject;
  }
}
