/*
 * Loads a level from JSON into the scene. LoadLevelFromJSON first screens every "$type" name in
 * the text, then deserializes a LevelObject using type names and custom vector and quaternion
 * converters. It clears the tagged level container, optionally turns random pegs red or blue, and
 * asks each stored object to create itself under that container through the MakeGameObject
 * factory. Portal targets are linked only after all objects exist, and the extra-peg counts are
 * passed to the background object. The PegObject ID counter is reset on each load so that IDs
 * start again at zero.
 */
using Assets.Scripts.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class SerializationManager {
  /// <summary>
  /// Turns an object name into a new scene object. Every Create method treats a null result as a
  /// failed load for that name.
  /// </summary>
  public delegate GameObject MakeGameObject(string objectName); //required method for every cloned object

  /// <summary>
  /// Serves as both the tag and the name of the root object that holds all loaded level objects.
  /// </summary>
  private static string containerTag = "LevelContainer";

  /// <summary>
  /// Cleans the current level.
  /// </summary>
  public static void ClearLevel() 
  {
    // FindWithTag gives null when no active object carries the tag, and then there is nothing to
    // clear.
    GameObject container = GameObject.FindWithTag(containerTag);
    if (container) {

      Transform cnt = container.transform;
        // Destroys from the last child down, because DestroyImmediate removes a child from the
        // transform at once and counting upward would skip entries. The container itself is kept.
        for (int i = cnt.childCount - 1; i >= 0; i--) {
          GameObject.DestroyImmediate(cnt.GetChild(i).gameObject);
        }
    }
  }

  /// <summary>
  /// Gets the Level Object from json.
  /// </summary>
  /// <returns>The level from json.</returns>
  /// <param name="inputJSON">Input json.</param>
  private static LevelObject GetLevelFromJson(string inputJSON) {

    // Malformed text makes JToken.Parse throw. A top-level value that is neither an object nor an
    // array gives null here and skips the type screen.
    var root = JToken.Parse(inputJSON) as JContainer;
    // Rejects the whole level if any "$type" value, at any depth, names a type that does not
    // resolve or falls outside the level model.
    if (root != null && !root.Descendants().OfType<JProperty>()
          .Where(p => p.Name == "$type")
          .All(p => IsLevelType(Type.GetType((string)p.Value, false)))) {
      Debug.LogError("Error loading level: unexpected type in level data");
      return null;
    }

    var settings = new JsonSerializerSettings();
    // With TypeNameHandling.All, the type names in the JSON choose the concrete classes; for
    // example, a LevelElements entry can become any GameObjectWrapper subclass. The screen above
    // limits which names reach this point.
    settings.TypeNameHandling = TypeNameHandling.All;
    settings.Converters.Add(new VectorConverter());
    settings.Converters.Add(new QuaternionConverter());

    return JsonConvert.DeserializeObject<LevelObject>(inputJSON, settings);
  }

  /// <summary>
  /// Whether a type named in level data belongs to the level model: types of the
  /// game's own assembly, value types, strings, and arrays or generic collections of these.
  /// </summary>
  private static bool IsLevelType(Type type)
  {
    // Type.GetType with throwOnError false gives null for names it cannot resolve, and those are
    // rejected.
    if (type == null) {
      return false;
    }
    if (type.IsArray) {
      return IsLevelType(type.GetElementType());
    }
    // Generic types from the core library, such as List<T>, pass only when every type argument
    // passes. For example, List<PegObject> passes because PegObject is in the same assembly as
    // GameObjectWrapper.
    if (type.IsGenericType && type.Assembly == typeof(List<>).Assembly) {
      return type.GetGenericArguments().All(IsLevelType);
    }
    // Any other core-library type that is neither a value type nor string is rejected.
    return type.Assembly == typeof(GameObjectWrapper).Assembly || type.IsValueType || type == typeof(string);
  }
  
  /// <summary>
  /// Will load a level into the game from a given string of JSON
  /// </summary>
  public static LevelObject LoadLevelFromJSON(string inputJSON, LevelParams levelParams, bool handleExtraPegs, MakeGameObject makeGameObject) 
  {
    // Null or empty input returns before anything in the scene is touched.
    if (String.IsNullOrEmpty(inputJSON)) {
      return null;
    }
    LevelObject levelObject = GetLevelFromJson(inputJSON);
    
    // Reset property
    PegObject.ResetNextPinnId();
    
    // A rejected level clears nothing, but the peg ID counter has already been reset.
    if (levelObject != null) {
      
      ClearLevel();
      
      //Level container
      GameObject levelContainer = GameObject.FindWithTag(containerTag);
      // If the scene has no container yet, one is created and tagged so that later loads and
      // ClearLevel can find it.
      if (!levelContainer) {
        levelContainer = new GameObject(containerTag);
        levelContainer.tag = containerTag;
      }

      // Must run before any peg is created, because it rewrites Mode and SpecialParam on the
      // PegObjects that Create reads.
      if (handleExtraPegs) {
        HandleExtraPegs(levelObject);
      }

      List<PegObject> pegs = levelObject.Pegs;
      if (pegs != null) {
        CreatePegs(pegs, levelContainer, levelParams, makeGameObject);
      }
      
      List<MovingContainerObject> cntrs = levelObject.Containers;
      if (cntrs != null) {
        CreateContainers(cntrs, levelParams, levelContainer, makeGameObject);
      }
      
      List<PathContainerObject> pCntrs = levelObject.PathContainers;
      if (pCntrs != null) {
        CreatePathContainers(pCntrs, levelParams, levelContainer, makeGameObject);
      }

      List<PortalObject> portals = levelObject.Portals;
      if (portals != null) {
        CreatePortals(portals, levelParams, levelContainer, makeGameObject);
      }

      List<TimeBombObject> timeBombs = levelObject.TimeBombs;
      if (timeBombs != null) {
        CreateTimeBombs(timeBombs, levelParams, levelContainer, makeGameObject);
      }

      List<SurpriseObject> surprises = levelObject.Surprises;
      if (surprises != null) {
        CreateSurpriseObjects(surprises, levelParams, levelContainer, makeGameObject);
      }

      List<FlowerObject> flowers = levelObject.Flowers;
      if (flowers != null) {
        CreateFlowerObjects(flowers, levelParams, levelContainer, makeGameObject);
      }

      List<RepositionContainerObject> repositioningContainers = levelObject.RepositionContainers;
      if (repositioningContainers != null) {
        CreateRepositionContainerObjects(repositioningContainers, levelParams, levelContainer, makeGameObject);
      }

      List<CannonObstacleObject> cannonObstacles = levelObject.CannonObstacles;
      if (cannonObstacles != null) {
        CreateCannonObstacles(cannonObstacles, levelParams, levelContainer, makeGameObject);
      }

      List<WindObstacleObject> windObstacles = levelObject.WindObstacles;
      if (windObstacles != null) {
        CreateWindObstacles(windObstacles, levelParams, levelContainer, makeGameObject);
      }

      List<MagnetObject> magnets = levelObject.Magnets;
      if (magnets != null) {
        CreateMagnets(magnets, levelParams, levelContainer, makeGameObject);
      }

      List<FallingTimeBombObject> fallingTimeBombs = levelObject.FallingTimeBombs;
      if (fallingTimeBombs != null) {
        CreateFallingTimeBombs(fallingTimeBombs, levelParams, levelContainer, makeGameObject);
      }

      // Generic elements are created after all the typed lists, in their stored order.
      if (levelObject.LevelElements != null) {
        foreach (GameObjectWrapper levelElement in levelObject.LevelElements) {
          levelElement.Create(levelParams, levelContainer, makeGameObject);
        }
      }

      // Runs after every object is created, because a portal's target may be created later than
      // the portal itself.
      FixObjectReferences();

      // The scene must contain an object named BKG with a BackgroundSetup. The extra-peg counts
      // are passed on even when handleExtraPegs is false.
      var bkg = GameObject.Find("BKG");
      var backgroundSetup = bkg.GetComponent<BackgroundSetup>();

      backgroundSetup.ExtraPegsRed = levelObject.ExtraPegsRed;
      backgroundSetup.ExtraPegsBlue = levelObject.ExtraPegsBlue;
    }
    return levelObject;
  }
  
  /// <summary>
  /// Correctly assigns portal target properties. Portal's target points 
  /// to the portal it should go to, rather than itself. Only call this
  /// function when all level objects are already created.
  /// </summary>
  private static void FixObjectReferences() 
  {
    Dictionary<string, Portal> portals = new Dictionary<string, Portal>();
    // Collects every Portal found in the scene, not only those under the level container.
    var levelPortals = GameObject.FindObjectsOfType<Portal>();
    foreach (Portal portal in levelPortals) {
      // Dictionary.Add throws on a repeated PortalName, so portal names must be unique.
      portals.Add(portal.PortalName, portal);
    }
    foreach (Portal portal in levelPortals) {
      // The indexer throws KeyNotFoundException when a TargetPortalName matches no portal.
      portal.Target = portals[portal.TargetPortalName];
    }
  }

  /// <summary>
  /// Creates all pegs from the given PegObjects.
  /// </summary>
  public static void CreatePegs(List<PegObject> pegs, GameObject parent, LevelParams levelParams, MakeGameObject makeGameObject) 
  {
    foreach (PegObject pegInfo in pegs) {
      pegInfo.Create(levelParams, parent, makeGameObject);
    }
  }
  
  private static void CreateContainers(List<MovingContainerObject> movingContainerObjects, LevelParams levelParams, GameObject parent, MakeGameObject makeGameObject) 
  {
    foreach (MovingContainerObject containerInfo in movingContainerObjects) {
      containerInfo.Create(levelParams, parent, makeGameObject);
    }
  }
  
  private static void CreatePathContainers(List<PathContainerObject> pathContainerObjects, LevelParams levelParams, GameObject parent, MakeGameObject makeGameObject) 
  {
    foreach (PathContainerObject pcInfo in pathContainerObjects) {
      if (pcInfo == null) {
        continue;
      }

      pcInfo.Create(levelParams, parent, makeGameObject);
    }
  }

  private static void CreatePortals(List<PortalObject> portals, LevelParams levelParams, GameObject parent, MakeGameObject makeGameObject) 
  {
    foreach (PortalObject portalInfo in portals) {
      portalInfo.Create(levelParams, parent, makeGameObject);
    }
  }
  
  private static void CreateTimeBombs(List<TimeBombObject> timeBombs, LevelParams levelParams, GameObject parent, MakeGameObject makeGameObject) 
  {
    foreach (TimeBombObject timeBombInfo in timeBombs) {
      timeBombInfo.Create(levelParams, parent, makeGameObject);
    }
  }

  private static void CreateSurpriseObjects(List<SurpriseObject> surprises, LevelParams levelParams, GameObject parent, MakeGameObject makeGameObject) 
  {
    foreach (SurpriseObject surpriseInfo in surprises) {
      surpriseInfo.Create(levelParams, parent, makeGameObject);
    }
  }

  private static void CreateFlowerObjects(List<FlowerObject> flowers, LevelParams levelParams, GameObject parent, MakeGameObject makeGameObject) 
  {
    foreach (FlowerObject flowerInfo in flowers) {
      flowerInfo.Create(levelParams, parent, makeGameObject);
    }
  }

  private static void CreateRepositionContainerObjects(List<RepositionContainerObject> repositionContainers, LevelParams levelParams, GameObject parent, MakeGameObject makeGameObject) 
  {
    foreach (RepositionContainerObject repContainerInfo in repositionContainers) {
      repContainerInfo.Create(levelParams, parent, makeGameObject);
    }
  }

  /// <summary>
  /// Public so that PegsGroupObject can build obstacles nested inside a group; null entries are
  /// skipped.
  /// </summary>
  public static void CreateCannonObstacles(List<CannonObstacleObject> cannonObstacles, LevelParams levelParams, GameObject parent, MakeGameObject makeGameObject) 
  {
    foreach (CannonObstacleObject cannonObstacleInfo in cannonObstacles) {
      if (cannonObstacleInfo == null) {
        continue;
      }
      cannonObstacleInfo.Create(levelParams, parent, makeGameObject);
    }
  }

  public static void CreateWindObstacles(List<WindObstacleObject> windObstacles, LevelParams levelParams, GameObject parent, MakeGameObject makeGameObject) 
  {
    foreach (WindObstacleObject windObstacleInfo in windObstacles) {
      if (windObstacleInfo == null) {
        continue;
      }
      windObstacleInfo.Create(levelParams, parent, makeGameObject);
    }
  }

  public static void CreateMagnets(List<MagnetObject> magnets, LevelParams levelParams, GameObject parent, MakeGameObject makeGameObject) 
  {
    foreach (MagnetObject magnetInfo in magnets) {
      if (magnetInfo == null) {
        continue;
      }
      magnetInfo.Create(levelParams, parent, makeGameObject);
    }
  }

  private static void CreateFallingTimeBombs(List<FallingTimeBombObject> timeBombs, LevelParams levelParams, GameObject parent, MakeGameObject makeGameObject) 
  {
    foreach (FallingTimeBombObject fallingTimeBombInfo in timeBombs) {
      fallingTimeBombInfo.Create(levelParams, parent, makeGameObject);
    }
  }

  private static void HandleExtraPegs(LevelObject levelObject)
  {
    // Both colours draw from one shared pool. Red picks are removed before blue is assigned, so no
    // peg is chosen twice.
    ArrayList arr = levelObject.GetRandomizablePegs();
    
    // With five candidates, ExtraPegsRed 2 and ExtraPegsBlue 4, two pegs turn red and the
    // remaining three turn blue; the fourth blue pick finds the pool empty.
    AssignExtraPegs(arr, levelObject.ExtraPegsRed, Pinn.PegMode.Red.ToString());
    AssignExtraPegs(arr, levelObject.ExtraPegsBlue, Pinn.PegMode.Blue.ToString(), levelObject.ExtraPegsBluePowerup);
  }
  
  private static void AssignExtraPegs(ArrayList pegArray, int extraPegsCount, string mode, string powerUp = "")
  {
    for (int i = 0; i < extraPegsCount; ++i)
    {
      // Stops early once every candidate has been used.
      if (pegArray.Count == 0) {
        return;
      }
      // The integer overload excludes the upper bound, so index lies between 0 and Count-1.
      int index = UnityEngine.Random.Range(0, pegArray.Count);
      var peg = pegArray[index] as PegObject;
      peg.Mode = mode;
      // An empty powerUp leaves SpecialParam as stored, and the red call always passes empty.
      if (powerUp.Length > 0) {
        peg.SpecialParam = powerUp;
      }
      // Removed so that later picks cannot choose the same peg again.
      pegArray.Remove(peg);
    }
  }
}
