using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Model;

/// <summary>
/// The PegsGroupObject has generic asset and the asset specific data has to be
/// added to it to be stored in json. It has the most basic properties of a game object,
/// allows for serializing and deserializing game objects.
/// </summary>
public class PegsGroupObject : GameObjectWrapper {
  //The pegs the group contains.
  public List<PegObject> Children;
  /// <summary>
  /// These stay null when the parameterless constructor is used and the level data leaves them out,
  /// which is why Create checks each one.
  /// </summary>
  public List<CannonObstacleObject> ChildrenCannon;
  public List<WindObstacleObject> ChildrenWind;
  public List<GameObjectWrapper> ChildObjects;

  public PegsGroupObject() {
  }

  public PegsGroupObject(GameObject gameObject) 
  {
    Name = gameObject.name;
    Position = gameObject.transform.position;
    Rotation = gameObject.transform.rotation;
    
    Children = new List<PegObject>();
    ChildObjects = new List<GameObjectWrapper>();
    ChildrenCannon = new List<CannonObstacleObject>();
    ChildrenWind = new List<WindObstacleObject>();
    
    //Children
    if (gameObject.transform.childCount > 0) {
      // Only ChildObjects is filled here. Pegs, cannons and wind obstacles under the group are
      // saved only if they carry SerializableGameObject, and then they go into ChildObjects.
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
    
  public static PegsGroupObject MakePegsGroupObject(GameObject gameObject) 
  {
    return new PegsGroupObject(gameObject);
  }
  
  /// <summary>
  /// Contents are created first, in the order cannons, wind, pegs, then other children. Parent must
  /// be non-null because it is dereferenced without a check.
  /// </summary>
  public override GameObject Create(LevelParams levelParams, GameObject parent, SerializationManager.MakeGameObject makeGameObject) 
  {
    GameObject gameObject = makeGameObject(Name);
    if (gameObject != null) {
      gameObject.transform.position = Position;
      gameObject.transform.rotation = Rotation;

      if(this.ChildrenCannon!= null){
        SerializationManager.CreateCannonObstacles(this.ChildrenCannon, levelParams, gameObject, makeGameObject);
      }

      if(this.ChildrenWind!= null){
        SerializationManager.CreateWindObstacles(this.ChildrenWind, levelParams, gameObject, makeGameObject);
      }
      
      // Set children
      if (this.Children != null) {
        foreach (PegObject peg in this.Children) {
          peg.Create(levelParams, gameObject, makeGameObject);
        }
      }
      if (this.ChildObjects != null) {
        foreach (GameObjectWrapper child in this.ChildObjects) {
          child.Create(levelParams, gameObject, makeGameObject);
        }
      }
      
      gameObject.transform.parent = parent.transform;
    }

    return gameObject;
  }
}
