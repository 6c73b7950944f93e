/*
 * Holds the serializable contents of one level: a typed list for each element kind, a general
 * LevelElements list for kinds without their own list, and the extra-peg settings taken from the
 * background. The serializers' AppendToLevel methods fill the lists, UpdateBackgroundParams copies
 * settings from the background object, and GetRandomizablePegs collects the white pegs found at
 * top level and inside moving and path containers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelObject  {
    public List<GameObjectWrapper> LevelElements;
    public string BackgroundName; // Deprecated: Add just to keep compatibility with old things
	public List<PegObject> Pegs;
    public List<MovingContainerObject> Containers;
    public List<PathContainerObject> PathContainers;
    public List<SurpriseObject> Surprises;
    public List<FlowerObject> Flowers;
    public List<RepositionContainerObject> RepositionContainers;
    public List<PortalObject> Portals;
    public List<TimeBombObject> TimeBombs;
    public List<CannonObstacleObject> CannonObstacles;
    public List<WindObstacleObject> WindObstacles;
    public List<MagnetObject> Magnets;

    public List<FallingTimeBombObject> FallingTimeBombs;

    public int ExtraPegsBlue;
    public string ExtraPegsBluePowerup;
    public int ExtraPegsRed;

    /// <summary>
    /// All thirteen lists start empty rather than null, so serializers can add to any of them
    /// straight away.
    /// </summary>
    public LevelObject() {
        LevelElements = new List<GameObjectWrapper>();
        Pegs = new List<PegObject>();
        Containers = new List<MovingContainerObject>();
        PathContainers = new List<PathContainerObject>();
        Portals = new List<PortalObject>();
        TimeBombs = new List<TimeBombObject>();
        Surprises = new List<SurpriseObject>();
        Flowers = new List<FlowerObject>();
        RepositionContainers = new List<RepositionContainerObject>();
        CannonObstacles = new List<CannonObstacleObject>();
        WindObstacles = new List<WindObstacleObject>();
        Magnets = new List<MagnetObject>();
        FallingTimeBombs = new List<FallingTimeBombObject> ();
    }

    /// <summary>
    /// PegObject.Mode is compared as a string, so the enum member's name, "White", is the value
    /// pegs must match.
    /// </summary>
    static string randomizablePegMode = Pinn.PegMode.White.ToString(); 

    public void UpdateBackgroundParams(GameObject bkgGameObject) {
        // Clean BackgroundName
        BackgroundName = string.Empty;

        BackgroundSetup bkgSetup = bkgGameObject.GetComponent<BackgroundSetup>();
        ExtraPegsRed = bkgSetup.ExtraPegsRed;
        ExtraPegsBlue = bkgSetup.ExtraPegsBlue;
        // The power-up is stored as its enum name string rather than as the enum value.
        ExtraPegsBluePowerup = bkgSetup.ExtraPegsBluePowerup.ToString();
    }

    /// <summary>
    /// Returns the same PegObject instances the level holds, not copies, so changing them alters
    /// the level data; pegs in containers are found only through each container's Children list,
    /// not its ChildObjects.
    /// </summary>
    public ArrayList GetRandomizablePegs() {
        ArrayList list = new ArrayList ();

        foreach (PegObject peg in Pegs) {
            if (peg.Mode == randomizablePegMode) {
                list.Add(peg);
            }
        }

        foreach (MovingContainerObject container in Containers) {
            if (container.Children.Count > 0) {
                foreach (PegObject peg in container.Children) {
                    if (peg.Mode == randomizablePegMode) {
                        list.Add(peg);
                    }
                }
            }
        }

        foreach (PathContainerObject container in PathContainers) {
            if (container.Children.Count > 0) {
                foreach (PegObject peg in container.Children) {
                    if (peg.Mode == randomizablePegMode) {
                        list.Add(peg);
                    }
                }
            }
        }

        return list;
    }
}
