using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class will handle the Trianle power up.
/// on balls hit it will color the hit pegs creating a Triangle
/// after the trianlge is created it will create the star animation and explosion and activate the combos
/// </summary>
public class TriangleHit : MonoBehaviour
{
    public Ball AttachedBall;
    public Color color;
    public Sprite RegularBallSprite;
    public ParticleSystem RegularTrail;
    public AudioClip explosionSound;
	
    /// <summary>
    /// The three triangle corners. Case 0 fills all three with the first peg, so any later
    /// explosion always has valid entries.
    /// </summary>
    private TriangleConfig.HitPoint[] hitPoints = null;
    private int pointsAdded;
    private Vector2 startPoint;
    private List<GameObject> hitGameObjescts;
    ComboBase[] combos;
    private bool isPowerUpWorking = false;
    private float minDistance = 0.5f;
    /// <summary>
    /// AddHitPoint is only called while pointsAdded is below this, so hits record at most two pegs.
    /// OnDestroy then supplies the last corner.
    /// </summary>
    private readonly int MAX_PEGS = 2;

    #region unity lifetime functions 
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the handlers off the ball while this
    /// is disabled. AttachedBall must be assigned before the component is enabled.
    /// </summary>
    void OnEnable()
    {
        AttachedBall.OnBallHitNewPeg += HandleOnBallHitNewPeg;
        AttachedBall.OnBallGotTrapped += HandleOnBallGotTrapped;
        AttachedBall.OnBallReleasedFromTrap += HandleOnBallReleasedFromTrap;
    }

    void OnDisable()
    {
        AttachedBall.OnBallHitNewPeg -= HandleOnBallHitNewPeg;
        AttachedBall.OnBallGotTrapped -= HandleOnBallGotTrapped;
        AttachedBall.OnBallReleasedFromTrap -= HandleOnBallReleasedFromTrap;
    }

    /// <summary>
    /// Trap state is forwarded only between the first recorded peg and CalcExplosion.
    /// </summary>
    void HandleOnBallGotTrapped()
    {
        // set finished turn to next pegs routine
        if (isPowerUpWorking == true)
        {
            TriangleConfig.Instance.SetFinishedTurnTrue();
        }

    }
    void HandleOnBallReleasedFromTrap()
    {
        if (isPowerUpWorking == true)
        {
            TriangleConfig.Instance.SetFinishedTurnFalse();
        }
    }

	// Use this for initialization
	void Awake () 
    {
        hitPoints = new TriangleConfig.HitPoint[3];
        pointsAdded = 0;
        hitGameObjescts = new List<GameObject>();
        // The combos stay off until CalcExplosion turns them on.
        combos = GetComponents<ComboBase>();
        foreach (ComboBase item in combos)
        {
            item.enabled = false;
        }
	}

    void Start()
    {
        // This is the ball's position at Start. It becomes the first corner when only one peg was
        // hit.
        startPoint = transform.position;
    }

    void AddHitPoint(GameObject hitObject)
    {
        switch (pointsAdded)
        {
            case 0:
                {

                    pointsAdded++;
                    hitGameObjescts.Add(hitObject);
                    
                    // fills the hitPoints with the same point
                    for (int i = 0; i < 3; i++)
                    {
                        hitPoints[i] = new TriangleConfig.HitPoint(hitObject.transform.position, hitObject, true);
                    }
                    
                    // so it wont register to other pegs
                    isPowerUpWorking = true;
                    // the peg is trapping the ball so it needs to stay for the next turn as well
                    TriangleConfig.Instance.SetFinishedTurnFalse();

                    PegColor pegColor = hitObject.GetComponent<PegColor>();
                    if (pegColor)
                    {
                        pegColor.SetColor(color, false);
                        pegColor.SetTopSortingLayer();

                    }
                    
                }
                break;
            case 1:
                {
                    // This falls back to the stored position when the first peg has already been
                    // destroyed.
                    Vector2 prevPoint = hitPoints[0].Position;
                    if (hitGameObjescts[0] != null)
                    {
                        prevPoint = hitGameObjescts[0].transform.position;
                    }
                    // look if the point is differnt from the first one
                    if (Vector2.Distance(hitObject.transform.position, prevPoint) > minDistance)
                    {

                        pointsAdded++;
                        hitGameObjescts.Add(hitObject);

                        hitPoints[1] = new TriangleConfig.HitPoint(hitObject.transform.position, hitObject, true);

                        // color the peg
                        PegColor pegColor = hitObject.GetComponent<PegColor>();
                        if (pegColor)
                        {
                            pegColor.SetColor(color, false);
                            pegColor.SetTopSortingLayer();

                        }
                        

                    }
                }
                break;
            case 2:
                {
                    // look if the third point is differnt from the second one
                    if (Vector2.Distance(hitObject.transform.position, hitGameObjescts[1].transform.position) > minDistance)
                    {
                        pointsAdded++;
                        hitGameObjescts.Add(hitObject);

                        hitPoints[2] = new TriangleConfig.HitPoint(hitObject.transform.position, hitObject, true);

                        // color the peg
                        PegColor pegColor = hitObject.GetComponent<PegColor>();
                        if (pegColor)
                        {
                            pegColor.SetColor(color, false);
                            pegColor.SetTopSortingLayer();

                        }

                        CalcExplosion();
                    }
                }
                break;
        }
        
    }

    #endregion

    #region ball interactions
    /// <summary>
    /// Pegs that are already recorded are ignored, compared by GameObject.
    /// </summary>
    void HandleOnBallHitNewPeg(Pinn peg, bool isHit)
    {
        //look if we didnt hit the same pinn
        foreach (GameObject item in hitGameObjescts)
        {
            if (item == peg.gameObject)
            {
                return;
            }

        }
        if (pointsAdded < MAX_PEGS)
        {
            AddHitPoint(peg.gameObject);
        }
    }

    /// <summary>
    /// This path handles only colliders without a Pinn. Pinns arrive through the hit event, so
    /// checking here stops them from being added twice.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
        //look if we didnt hit the same peg
        foreach (GameObject item in hitGameObjescts)
        {
            if (item == coll.gameObject)
            {
                return;
            }

        }
        //if its a pin it will be handeled in HandleOnBallHitNewPeg
        if (coll.gameObject.GetComponent<Pinn>() != null)
        {
            return;
        }
        if (pointsAdded < MAX_PEGS)
        {
            // make sure not to hit unwanted objects
            if ((Utils.IsExplodable(coll.gameObject)) &&
                (coll.gameObject.name != "Pegs_Group") &&
                (coll.gameObject.name != "PathContainer") &&
                (coll.gameObject.name != "MovingContainer")) 
            {
                AddHitPoint(coll.gameObject);
            }

        }
    }
    #endregion

    #region destroy functions
    /// <summary>
    /// With one peg the triangle is start point, peg, final ball position, because hitPoints[1]
    /// still holds the first peg. With two pegs the final position is added as the third corner.
    /// With zero pegs nothing is created.
    /// </summary>
    void OnDestroy()
    {
        // if we have one touched pegs we create the star formation
        if (pointsAdded == 1)
        {
            hitPoints[0] = new TriangleConfig.HitPoint(startPoint, null, false);
            hitPoints[2] = new TriangleConfig.HitPoint((Vector2)transform.position, null, false);
            CalcExplosion();
        }// if we have two touched pegs we create the star formation - two line star
        else if (pointsAdded == 2)
        {
            hitPoints[2] = new TriangleConfig.HitPoint((Vector2)transform.position, null, false);
            CalcExplosion();
        }
    }
    #endregion

    /// <summary>
    /// This is reached at most once per recorded sequence, because it clears isPowerUpWorking and
    /// stops trap events from being forwarded.
    /// </summary>
    void CalcExplosion()
    {
        // create the 3 pegs star animation
        TriangleConfig.Instance.StartTriangleAnimation(hitPoints, hitGameObjescts);
        // activate the combos
        foreach (ComboBase item in combos)
        {
            item.enabled = true;
        }

        // change the ball image on canon
        GetComponent<SpriteRenderer>().sprite = RegularBallSprite;
        // set the color to white so the tex will apper only once
        GetComponent<SpriteRenderer>().color = Color.white;

        AttachedBall.RegularTrail.gameObject.SetActive(false);
        RegularTrail.gameObject.SetActive(true);
        // The ball's trail is replaced with this one, and the old trail is deactivated first so
        // only one is visible.
        AttachedBall.RegularTrail = RegularTrail;

        isPowerUpWorking = false;
    }


}
