/*
 * Holds a peg's name, world pose, local scale and Pinn settings as strings for JSON, and rebuilds
 * the peg from them. MakePegObject reads the Pinn and optional PowerUp components of a scene peg
 * and passes them to the data constructor. Create asks the factory for an object by name, places
 * and parents it, then maps the Mode, Bounciness and RandomMode strings back onto Pinn enums,
 * sprites and collider material. A static counter gives each created Pinn a sequential ID, so
 * LoadLevelFromJSON resets it before building a level.
 */
using UnityEngine;

/// <summary>
/// The PegObject has generic asset and the asset specific data has to be
/// added to it to be stored in json. It has the most basic properties of a game object,
/// allows for serializing and deserializing game objects.
/// </summary>
public class PegObject : GameObjectWrapper 
{
  /// <summary>
  /// Shared by every PegObject. After ResetNextPinnId, three pegs created in turn get IDs 0, 1 and
  /// 2. Objects without a Pinn component do not advance the counter.
  /// </summary>
  private static int NextPinnId = 0;

  public string Mode;
  public string Bounciness;
  public bool IsMiddleBounce;
  public string SpecialParam;
  public string RandomMode;
  public int PowerUpID;

  public PegObject() 
  {
    SpecialParam = string.Empty;
    // Used as the scale when the JSON leaves LocalScale out, because the deserializer fills fields
    // after this constructor runs.
    LocalScale = new Vector3(0.75f, 0.75f, 1);
  }
  
  public PegObject(GameObject gameObject, string mode, string bounciness, string randomMode, bool isMiddleBounce, string specialParam = "", int powerUpID = 0) 
  {
    Name = gameObject.name;
    Mode = mode;
    Bounciness = bounciness;
    RandomMode = randomMode;
    Position = gameObject.transform.position;
    Rotation = gameObject.transform.rotation;
    LocalScale = gameObject.transform.localScale;
    SpecialParam = specialParam;
    IsMiddleBounce = isMiddleBounce;
    PowerUpID = powerUpID;
  }
    
  public static PegObject MakePegObject(GameObject gameObject) 
  {
    // Without a Pinn component these stay empty. Create then leaves the mode as it is and falls
    // back to Bounce for bounciness.
    string mode = string.Empty;
    string bounciness = string.Empty;
    string randomMode = string.Empty;
    bool isMiddleBounce = false;
    
    // Pinn script
    var pinn = gameObject.GetComponent<Pinn>();
    if (pinn != null) 
    {
      mode = pinn.Mode.ToString();
      bounciness = pinn.Bounciness.ToString();
      randomMode = pinn.RandomMode.ToString();
      isMiddleBounce = pinn.IsMiddleBounce;
    }
    
    PowerUp pu = gameObject.GetComponent<PowerUp>();
    
    // SpecialParam and PowerUpID come from the PowerUp component when one is present; otherwise
    // they are empty and zero.
    return new PegObject(gameObject, mode, bounciness, randomMode, isMiddleBounce, pu != null? pu.SpecialPower.ToString() : string.Empty, pu!= null? pu.PowerUpID : 0);
  }
  
  public static void ResetNextPinnId() 
  {
    NextPinnId = 0;
  }
  
  public override GameObject Create(LevelParams levelParams, GameObject parent, SerializationManager.MakeGameObject makeGameObject) 
  {
    GameObject gameObject = makeGameObject(Name);
    if (gameObject != null) {
      gameObject.transform.position = Position;
      gameObject.transform.rotation = Rotation;
  
      if (parent != null) {
        gameObject.transform.parent = parent.transform;
      }
      // A zero scale counts as unset and keeps the prefab's own scale. The scale is applied after
      // parenting, so it is relative to the new parent.
      if (LocalScale != Vector3.zero) {
        gameObject.transform.localScale = LocalScale;
      }
      
      // Pinn script
      var pinn = gameObject.GetComponent<Pinn>();
      if (pinn != null) 
      {
        var pegSprite = gameObject.GetComponent<SpriteRenderer>();
        // White changes the mode even without a SpriteRenderer, while the other modes apply only
        // when one exists. A Mode string that matches none of these leaves the prefab's mode and
        // sprite unchanged.
        if (Mode == "White") {
          pinn.Mode = Pinn.PegMode.White;
          if (pegSprite != null && pinn.SpriteWhiteOff != null) {
            pegSprite.sprite = pinn.SpriteWhiteOff;
          }
        } else if (pegSprite != null && Mode == "Blue") {
          pinn.Mode = Pinn.PegMode.Blue;
          if (pinn.SpriteBlueOff != null) {
            pegSprite.sprite = pinn.SpriteBlueOff;
          }
          // The power-up ID comes from the saved data, but the power type comes from levelParams.
          // When levelParams is null, the prefab's SpecialPower is kept.
          PowerUp pu = gameObject.GetComponent<PowerUp>();
          pu.PowerUpID = this.PowerUpID;
          if(levelParams!=null)
            pu.SpecialPower = levelParams.PowerUp;
        }else if( pegSprite != null && Mode == "Red") {
          pinn.Mode = Pinn.PegMode.Red;
          if (pegSprite != null && pinn.SpriteRedOff != null) {
            pegSprite.sprite = pinn.SpriteRedOff;
          }
        } else if (pegSprite != null && Mode == "TwoHits") {
          pinn.Mode = Pinn.PegMode.TwoHits;
          if (pegSprite != null && pinn.Sprite2Hits != null) {
            pegSprite.sprite = pinn.Sprite2Hits;
          }
        } else if (pegSprite != null && Mode == "ThreeHits") {
          pinn.Mode = Pinn.PegMode.ThreeHits;
          if (pegSprite != null && pinn.Sprite3Hits != null) {
            pegSprite.sprite = pinn.Sprite3Hits;
          }
        }
        
        pinn.IsMiddleBounce = IsMiddleBounce;
        
        // Forcibly disable and then enable collider so that its material can refresh
        gameObject.GetComponent<Collider2D>().enabled = false;
        switch (Bounciness) {
        case "Bounce":
          pinn.Bounciness = Pinn.PhysicsMode.Bounce;
          gameObject.GetComponent<Collider2D>().sharedMaterial = pinn.BounceMaterial;
          break;
        case "NoBounce":
          pinn.Bounciness = Pinn.PhysicsMode.NoBounce;
          // A middle-bounce peg keeps the bouncy material even in NoBounce mode.
          if (pinn.IsMiddleBounce) {
            gameObject.GetComponent<Collider2D>().sharedMaterial = pinn.BounceMaterial;
          } else {
            gameObject.GetComponent<Collider2D>().sharedMaterial = pinn.NoBounceMaterial;
          }
          break;
        // Empty or unknown values, such as those from a peg saved without a Pinn, fall back to
        // Bounce.
        default:
          pinn.Bounciness = Pinn.PhysicsMode.Bounce;
          gameObject.GetComponent<Collider2D>().sharedMaterial = pinn.BounceMaterial;
          break;
        }
        gameObject.GetComponent<Collider2D>().enabled = true;

        // Compared against enum member names; any other string leaves the prefab's RandomMode in
        // place.
        if (RandomMode == Pinn.RandomType.Normal.ToString()) {
          pinn.RandomMode = Pinn.RandomType.Normal;
        } else if (RandomMode == Pinn.RandomType.Hard.ToString()) {
          pinn.RandomMode = Pinn.RandomType.Hard;
        }
        
        pinn.PinnID = NextPinnId;
        NextPinnId += 1;
      }
    } else {
      Debug.Log("Error loading asset: " + Name);
    }
    return gameObject;
  }
}
