/*
 * Aims a 2D cannon at the mouse, or by horizontal touch drags, draws a dotted predicted arc, and
 * fires a copy of the ball prefab. Each Update first checks whether shooting is allowed. On
 * desktop and web it turns the pointer into an angle through the current ICannonLogic; on touch
 * platforms it accumulates an angle in targetAngle2 from drags. Both paths go through
 * CalcAndSimulatePath, which stores the launch velocity in lastShootDirection and has the logic
 * draw the arc; a click or tap then starts ShootBall with that stored velocity. Canon is its own
 * default ICannonLogic, and SetLogic swaps in another implementation for drawing and angle
 * calculation.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

public class Canon : MonoBehaviour, ICannonLogic
{
    /// <summary>
    /// Minimum seconds between shots: ShootBall resets lastShotTime to 0, and Update only aims or
    /// fires again once it exceeds this value.
    /// </summary>
    const float ShotTimeDelay = 0.5f;

    public delegate void ShootBallDelg();
    /// <summary>
    /// Static event raised by ShootBall after the ball is spawned and the trajectory hidden, so
    /// subscribers need no reference to the cannon.
    /// </summary>
    public static event ShootBallDelg OnShootBall;

    public delegate void ClickAnyButtonDelg();
    /// <summary>
    /// Static event raised instead of firing when a click or tap lands in the reserved top strip or
    /// on a 3D collider.
    /// </summary>
    public static event ClickAnyButtonDelg OnClickAnyButton;

    /// <summary>
    /// Overwritten in Awake with the ball collider radius times its x scale; DrawTrajectory
    /// circle-casts with it so the predicted contact matches the ball's size.
    /// </summary>
    public float BALL_RADIUS;

    public enum ControlsSensitivity
    {
        Normal,
        Sensitive
    }

    public AudioClip ShotSound;

    public GameObject canonSightPreFab;
    public GameObject canonHitPreFab;
    public GameObject ball;
    public GameObject cannonTip;
 	public GameObject cannonTop;
    /// <summary>
    /// These cached values are filled once by CacheOriginalBall; RestoreBall copies them back and
    /// ReplaceBall uses originalBallPrefab as its guard.
    /// </summary>
    public GameObject originalBallPrefab { get; private set; }
    public Sprite originalBallSprite { get; private set; }
    public Color originalBallColor { get; private set; }
    public Vector3 originalBallScale { get; private set; }
    public Vector3 originalBallPosition { get; private set; }
    public AudioClip originalShotSound { get; private set; }

    private ICannonLogic cannonLogic;
    /// <summary>
    /// One dot object per simulated point, created in Awake and positioned or hidden by
    /// DrawTrajectory.
    /// </summary>
    private GameObject[] cannonSight;
    /// <summary>
    /// Number of simulated points; index 0 is always the cannon tip.
    /// </summary>
    readonly int segmentCount = 19;
    /// <summary>
    /// Magnitude of the launch velocity in units per second, shared by the aim math in
    /// CalculateShootingAngle and the direction built in CalcAndSimulatePath.
    /// </summary>
    readonly float shootSpeed = 8;
    public float segmentScale = 1;
    private Vector2[] segments = null;
    private Vector3 lastShootDirection = new Vector3();
    /// <summary>
    /// Time step between two simulated trajectory points.
    /// </summary>
    public static float segTime = GameManager.FIXED_DELTA_TIME;
    /// <summary>
    /// Starts at the delay so the very first frame already passes the shot gate.
    /// </summary>
    private float lastShotTime = ShotTimeDelay;
    private bool allowMultipleBalls;

    void Awake()
    {
        segTime = GameManager.FIXED_DELTA_TIME;

        // Worked example: a collider radius of 0.5 on a ball scaled 0.3 in x gives a cast radius
        // of 0.15.
        BALL_RADIUS = ball.GetComponent<CircleCollider2D>().radius * ball.transform.localScale.x;

        lastShotTime = ShotTimeDelay;
        // Must run before Sensitivity is set below, because SwitchSensitivity divides by
        // screenSize.x.
        screenSize = Camera.main.ScreenToViewportPoint(new Vector3(Screen.width, Screen.height, 0));
        Sensitivity = ControlsSensitivity.Normal;

        segments = new Vector2[segmentCount];
        cannonSight = new GameObject[segmentCount];

        // Each dot is shrunk by 4% per index: dot 0 keeps full size, dot 10 is at 60%, and dot 18
        // is at 28%.
        for (int i = 0; i < segmentCount; i++)
        {
            // Instantiated without a parent, so the dots are not children of the cannon; this is
            // why HideCannon and ShowCannon toggle them separately.
            cannonSight[i] = (GameObject)Instantiate(canonSightPreFab);
            cannonSight[i].transform.localScale = new Vector3(cannonSight[i].transform.localScale.x * (1 - 0.04f * i), cannonSight[i].transform.localScale.y * (1 - 0.04f * i), cannonSight[i].transform.localScale.z);
        }
        // The field's prefab reference is replaced by a scene instance; from here on
        // canonHitPreFab is the hit marker that DrawTrajectory moves.
        canonHitPreFab = (GameObject)Instantiate(canonHitPreFab);

        // cannonLogic is still null here, so the hide inside SetLogic does nothing and only the
        // assignment takes effect.
        SetDefaultLogic();

        // Must run while ball, cannonTip and ShotSound still hold their inspector values.
        CacheOriginalBall();

        Singleton<GameManager>.Instance.Canon = this;

        allowMultipleBalls = SettingsData.GetDefaultBool("allow_multiple_balls", false);
    }

    /// <summary>
    /// Hides whatever the outgoing logic drew before switching, so no stale arc stays visible under
    /// the new logic.
    /// </summary>
    public void SetLogic(ICannonLogic cannonLogic)
    {
        HideActiveTrajectory();
        this.cannonLogic = cannonLogic;
    }

    public void SetDefaultLogic()
    {
        SetLogic(this);
    }

    public void HideCannon()
    {
        for (int i = 0; i < cannonSight.Length; i++)
        {
            cannonSight[i].SetActive(false);
        }
        canonHitPreFab.SetActive(false);
        gameObject.SetActive(false);
    }

    public void ShowCannon()
    {
        gameObject.SetActive(true);
        for (int i = 0; i < cannonSight.Length; i++)
        {
            cannonSight[i].SetActive(true);
        }
        canonHitPreFab.SetActive(true);
    }

    /// <summary>
    /// Integrates the arc with explicit Euler steps: gravity times the ball's gravityScale times
    /// segTime is added to the velocity, then velocity times segTime is added to the position.
    /// Between each pair of points a circle cast with the ball radius checks for contact. The first
    /// hit ends the arc: that point moves to the cast centroid (the ball centre at contact), the
    /// hit marker is placed there, and the remaining dots are hidden.
    /// </summary>
    public void DrawTrajectory(Vector2 initialPosition, Vector2 _segVelocity)
    {
        segments[0] = initialPosition;
        cannonSight[0].transform.position = segments[0];

        Vector2 segVelocity = _segVelocity;

        // The marker stays hidden unless some step below reports a hit.
        canonHitPreFab.GetComponent<Renderer>().enabled = false;
        for (int i = 1; i < (segmentCount); i++)
        {
            segVelocity = segVelocity + (Physics2D.gravity * ball.GetComponent<Rigidbody2D>().gravityScale) * segTime;
            segments[i] = segments[i - 1] + segVelocity * segTime;

            // Triggers are excluded so trigger-only colliders do not cut the predicted arc short.
            // The setting is reset to true after the loop, which the break still reaches.
            Physics2D.raycastsHitTriggers = false;

            Vector2 dir = segments[i] - segments[i - 1];
            float distance = dir.magnitude;

            RaycastHit2D hit = Physics2D.CircleCast(segments[i - 1], BALL_RADIUS, dir.normalized, distance);
            // If the cast missed but the ball circle at the new point already overlaps something,
            // a cast widened by 0.014 is tried so the contact is still reported.
            if (!hit.collider && Physics2D.OverlapCircle(segments[i], BALL_RADIUS) != null)
            {
                hit = Physics2D.CircleCast(segments[i - 1], BALL_RADIUS + 0.014f, dir.normalized, distance);
            }

            if (hit.collider != null)
            {
                cannonSight[i].GetComponent<Renderer>().enabled = true;
                segments[i] = hit.centroid;

                canonHitPreFab.transform.position = segments[i];
                canonHitPreFab.GetComponent<Renderer>().enabled = true;

                for (int j = i; j < segmentCount; j++) { cannonSight[j].GetComponent<Renderer>().enabled = false; }
                break;
            }
            else
            {
                cannonSight[i].transform.position = segments[i];
                cannonSight[i].GetComponent<Renderer>().enabled = true;
            }
        }
        Physics2D.raycastsHitTriggers = true;
    }

    /// <summary>
    /// Runs as a coroutine so the Animator's Shoot flag can be set for exactly one frame. The
    /// ball's velocity is lastShootDirection unchanged, a vector of length shootSpeed. Both the
    /// transform and the Rigidbody2D position are set, so the body starts at the tip right away.
    /// The tip sprite is hidden until Update finds shooting allowed again.
    /// </summary>
    IEnumerator ShootBall(Vector3 direction)
    {
        lastShotTime = 0;
        GameObject newBall = (GameObject)Instantiate(ball);
        newBall.transform.position = cannonTip.transform.position;
        newBall.GetComponent<Rigidbody2D>().position = cannonTip.transform.position;
        newBall.GetComponent<Rigidbody2D>().velocity = direction;

        Singleton<GameManager>.Instance.PlayFx(ShotSound);
        cannonTip.SetActive(false);

        HideActiveTrajectory();

        if (OnShootBall != null)
        {
            OnShootBall();
        }

        GetComponent<Animator>().SetBool("Shoot", true);
        yield return null;
        GetComponent<Animator>().SetBool("Shoot", false);
    }

    /// <summary>
    /// Rotates a straight-down vector of length shootSpeed by targetAngle degrees about z, so 0
    /// aims down and 90 aims right: (0,-8) rotated 90 gives (8,0). A NaN angle, such as one
    /// produced by CalculateShootingAngle for an out-of-reach target, yields NaN components; that
    /// frame is then skipped and the previous direction and arc are kept.
    /// </summary>
    private void CalcAndSimulatePath(float targetAngle)
    {
        Vector3 v = new Vector3(0, -shootSpeed, 0);
        Quaternion q = Quaternion.AngleAxis(targetAngle, Vector3.forward);
        v = q * v;

        if (!float.IsNaN(v.x))
        {
            lastShootDirection = v;
            transform.rotation = Quaternion.Euler(0, 0, targetAngle);

            // Restores Canon as the default logic if it was set to null, so the draw call below
            // has a target.
            if (cannonLogic == null)
            {
                SetDefaultLogic();
            }

            cannonLogic.DrawTrajectory(cannonTip.transform.position, v);
        }
    }

    private void AnyButtonClicked()
    {
        if (OnClickAnyButton != null)
        {
            OnClickAnyButton();
        }
    }

    /// <summary>
    /// Shooting is gated on: no ClearRedPegsController popup showing, ShotTimeDelay elapsed, a ball
    /// available, and the level in the Playing state. With allowMultipleBalls the GameManager ball
    /// count must be above zero; otherwise no Ball may be active. touchTime only advances on frames
    /// that pass this gate.
    /// </summary>
    void Update()
    {
        lastShotTime += Time.deltaTime;
        
        bool allowedToShootBalls = false;
        if(allowMultipleBalls)
        {
            allowedToShootBalls = Singleton<GameManager>.Instance.NumberOfBalls > 0;
        }
        else
        {
            allowedToShootBalls = !Ball.IsActive;
        }
        
        if (!ClearRedPegsController.IsShowing && lastShotTime > ShotTimeDelay
            && allowedToShootBalls && Singleton<GameManager>.Instance.CurLevelState == GameManager.PlayState.Playing)
        {
            touchTime += Time.deltaTime;
            Vector3 moveToward = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector3 dir = moveToward - transform.position;
            dir.z = 0;
            dir.Normalize();

            if (!cannonTip.activeSelf)
            {
                cannonTip.SetActive(true);
            }

            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer
                || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer
                || Application.isWebPlayer || Application.platform == RuntimePlatform.WebGLPlayer)
            {
                // A strip above y 2.2 with x between -0.7 and 0.7 (world units) is reserved: a
                // click there raises OnClickAnyButton and the cannon neither aims nor fires.
                if (moveToward.y > 2.2f && moveToward.x > -0.7f && moveToward.x < 0.7f)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        AnyButtonClicked();
                    }
                    return;
                }
                else if (Physics.Linecast(new Vector3(moveToward.x, moveToward.y, 100), new Vector3(moveToward.x, moveToward.y, -100)) && Input.GetMouseButtonDown(0))
                {
                    AnyButtonClicked();
                    return;
                }
                else
                {
                    // A click fires with the direction stored on an earlier frame, because the
                    // angle is not recalculated on the click frame.
                    if (Input.GetMouseButtonDown(0))
                    {
                        StartCoroutine(ShootBall(lastShootDirection));
                        return;
                    }
                    
                    float targetAngle = cannonLogic.CalculateShootingAngle(moveToward);
                    
                    CalcAndSimulatePath(targetAngle);
                    return;
                }
            }
            else
            {
                // Only single-touch input aims or fires; Android goes through UpdateAndroid.
                if (Input.touchCount == 1)
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        UpdateAndroid(moveToward);
                        return;
                    }

                    switch (Input.GetTouch(0).phase)
                    {
                        case TouchPhase.Began:
                            lastMove = Input.GetTouch(0).position;
                            firstTouch = Input.GetTouch(0).position;
                            touchTime = 0;
                            break;
                        case TouchPhase.Ended:
                            // On release, the reserved strip and 3D colliders take the tap first.
                            // Otherwise a single tap fires if it was held under 0.2 s or moved at
                            // most 15 pixels.
                            if (moveToward.y > 2.2f && moveToward.x > -0.7f && moveToward.x < 0.7f)
                            {
                                AnyButtonClicked();
                                return;
                            }
                            else if (Physics.Linecast(new Vector3(moveToward.x, moveToward.y, 100), new Vector3(moveToward.x, moveToward.y, -100)))
                            {
                                AnyButtonClicked();
                                return;
                            }
                            else
                            {
                                float dist = Vector2.Distance(Input.GetTouch(0).position, firstTouch);
                                if (Input.GetTouch(0).tapCount == 1 && (touchTime < 0.2f || dist <= 15))
                                {
                                    StartCoroutine(ShootBall(lastShootDirection));
                                }
                            }
                            break;
                        case TouchPhase.Moved:
                            // The horizontal pixel change since the last frame, scaled to degrees.
                            // For example, with dxAdjustment 0.2, moving the finger 50 px right
                            // gives dx -10, and the angle grows by 10.
                            float dx = (lastMove.x - Input.GetTouch(0).position.x) * dxAdjustment;
                            // Because dx - targetAngle2 is the negated new angle, this applies the
                            // step only when the resulting angle stays strictly between -100 and
                            // 100.
                            if ((dx - targetAngle2) < 100 && (dx - targetAngle2) > -100)
                            {
                                targetAngle2 -= dx;
                            }
                            CalcAndSimulatePath(targetAngle2);
                            lastMove = Input.GetTouch(0).position;
                            break;
                    }
                }
                else
                {
                    // With zero or several touches, the arc is redrawn at the current angle so it
                    // stays visible.
                    CalcAndSimulatePath(targetAngle2);
                }
            }
        }
        else
        {
            // activeSelf tracks the GameObject, which only HideCannon turns off; the renderer-only
            // hiding leaves it true. As a result this hide repeats on every gated frame while the
            // cannon is shown.
            if(cannonSight[0].activeSelf)
            {
                HideActiveTrajectory();
            }
        }
    }

    /// <summary>
    /// Solves the projectile equation for the launch slope t = tan(elevation) that reaches the
    /// target at speed shootSpeed: a·t² − x·t + (a + y) = 0 with a = g·x²/(2v²). x is measured from
    /// the tip and y from the cannon's own position. For both signs of x the root with the smaller
    /// |t| is taken, which is the flatter arc. Adding 90 (or subtracting 90 to the left) converts
    /// elevation into the rotation used by CalcAndSimulatePath.
    /// </summary>
    public float CalculateShootingAngle(Vector3 targetPos)
    {
        float targetAngle = 0;
        float targetrelativeX = targetPos.x - cannonTip.transform.position.x;
        float targetrelativeY = targetPos.y - transform.position.y;
        // Gravity is read from the 3D Physics settings, while DrawTrajectory integrates with
        // Physics2D gravity.
        float g = -Physics.gravity.y;
        float a = (g * targetrelativeX * targetrelativeX) / (2 * shootSpeed * shootSpeed);

        float b = -targetrelativeX;
        float c = a + targetrelativeY;

        // A negative discriminant (target out of reach) or x = 0 (giving 0/0) makes the result
        // NaN, which CalcAndSimulatePath ignores. Worked example: x=4, y=0, g=9.81, v=8 gives
        // a≈1.226, disc≈9.99, t≈0.343, an elevation of about 18.9°, and a return value of about
        // 108.9.
        float discCal = b * b - (4 * a * c);
        if (targetrelativeX > 0)
        {
            targetAngle = Mathf.Atan((-b - Mathf.Sqrt(discCal)) / (2 * a)) * (float)(180 / Math.PI) + 90;
        }
        else
        {
            targetAngle = Mathf.Atan((-b + Mathf.Sqrt(discCal)) / (2 * a)) * (float)(180 / Math.PI) - 90;
        }
        return targetAngle;
    }

    /// <summary>
    /// The touch aim angle, kept across frames and changed only by drags; 0 points straight down.
    /// </summary>
    float targetAngle2 = 0;
    /// <summary>
    /// Screen position where the current touch began, used to measure how far a tap moved.
    /// </summary>
    Vector2 firstTouch;
    Vector2 lastMove;
    float touchTime = 0;
    /// <summary>
    /// Static because the static SwitchSensitivity reads it; set in Awake before the first
    /// sensitivity switch.
    /// </summary>
    private static Vector3 screenSize;

    //Using this method because input axis are not working on android 
    private void UpdateAndroid(Vector3 moveToward)
    {
        Touch touch = Input.GetTouch(0);

        switch (Input.GetTouch(0).phase)
        {
            case TouchPhase.Began:
                lastMove = firstTouch = touch.position;
                touchTime = 0;
                break;
            case TouchPhase.Ended:
                float dist = Vector2.Distance(touch.position, firstTouch);

                // A release counts as a tap if it was quick and short (under 0.15 s and at most 12
                // px) or nearly still (at most 5 px and no longer than 0.28 s). Only taps are then
                // checked against the button zones.
                if ((touchTime < 0.15f && dist <= 12)
                    || (dist <= 5 && touchTime <= 0.28f))
                {
                    if (moveToward.y > 2.2f && moveToward.x > -0.7f && moveToward.x < 0.7f)
                    {
                        AnyButtonClicked();
                        return;
                    }
                    else if (Physics.Linecast(new Vector3(moveToward.x, moveToward.y, 100), new Vector3(moveToward.x, moveToward.y, -100)))
                    {
                        AnyButtonClicked();
                        return;
                    }
                    else
                    {
                        StartCoroutine(ShootBall(lastShootDirection));
                    }
                }
                break;
            case TouchPhase.Moved:
                // Movement in the first 0.1 s of a touch is ignored, so the start of a tap does
                // not rotate the cannon.
                if (touchTime > 0.1f)
                {
                    float dx;
                    
                    /*
                    We should calculate speed based on deltaPosition in the case we have the last
                    touch of a double tap and the angle will be incorrectly calculated.
                    */
                    if (touch.deltaTime != 0)
                    {
                        // Rescales the touch's reported movement to this frame's length. Example:
                        // 30 px over a touch deltaTime of 0.05 s, with a frame of 0.0167 s, counts
                        // as 10 px; at dxAdjustment 0.2 that is dx -2, so the angle grows by 2.
                        dx = (-(touch.deltaPosition.x * Time.deltaTime) / touch.deltaTime) * dxAdjustment;
                    }
                    else
                    {
                        // A zero touch deltaTime would divide by zero, so the raw delta is used
                        // instead.
                        dx = -touch.deltaPosition.x * dxAdjustment;
                    }

                    if ((dx - targetAngle2) < 100 && (dx - targetAngle2) > -100)
                    {
                        targetAngle2 -= dx;
                    }

                    CalcAndSimulatePath(targetAngle2);
                    lastMove = touch.position;
                }
                break;
        }
    }

    /// <summary>
    /// Records the default ball prefab and the tip's sprite, color, local scale, local position and
    /// the shot sound, so RestoreBall can undo ReplaceBall.
    /// </summary>
    void CacheOriginalBall()
    {
        originalBallPrefab = ball;
        originalBallSprite = cannonTip.GetComponent<SpriteRenderer>().sprite;
        originalBallColor = cannonTip.GetComponent<SpriteRenderer>().color;
        originalBallScale = cannonTip.transform.localScale; 
        originalBallPosition = cannonTip.transform.localPosition;
        originalShotSound = ShotSound;
    }

    public void RestoreBall()
    {
        // Acts only while a different prefab is loaded. Besides the prefab and sprite it also
        // restores the tip's scale, position and sound, and turns off any tip Animator.
        if (originalBallPrefab != null && ball != originalBallPrefab)
        {
            ball = originalBallPrefab;
            cannonTip.GetComponent<SpriteRenderer>().sprite = originalBallSprite;
            cannonTip.GetComponent<SpriteRenderer>().color = originalBallColor;
            cannonTip.transform.localScale = originalBallScale;
            cannonTip.transform.localPosition = originalBallPosition;

            if (cannonTip.GetComponent<Animator>())
            {
                cannonTip.GetComponent<Animator>().enabled = false;
            }

            ShotSound = originalShotSound;
        }
    }

    /// <summary>
    /// Changes only the prefab and the tip's sprite and color. It does nothing when given the
    /// default prefab, or before Awake has cached one.
    /// </summary>
    public void ReplaceBall(GameObject newBallPrefab)
    {
        if (originalBallPrefab != null && newBallPrefab != originalBallPrefab)
        {
            ball = newBallPrefab;
            cannonTip.GetComponent<SpriteRenderer>().sprite = ball.GetComponent<SpriteRenderer>().sprite;
            cannonTip.GetComponent<SpriteRenderer>().color = ball.GetComponent<SpriteRenderer>().color;
        }
    }

    static ControlsSensitivity _sensitivity;

    /// <summary>
    /// Static, so it applies to every cannon; assigning it also recomputes dxAdjustment.
    /// </summary>
    public static ControlsSensitivity Sensitivity
    {
        get { return _sensitivity; }
        set
        {
            _sensitivity = value;
            SwitchSensitivity();
        }
    }

    private static void SwitchSensitivity()
    {
        // Example with screenSize.x = 1: a 100 px drag turns 20° in Normal and 6° in Sensitive.
        switch (_sensitivity)
        {
            case ControlsSensitivity.Normal:
                dxAdjustment = 0.2f / screenSize.x;
                break;
            case ControlsSensitivity.Sensitive:
                dxAdjustment = 0.06f / screenSize.x;
                break;
        }
    }

    /// <summary>
    /// Degrees of rotation per pixel of horizontal drag, set only through SwitchSensitivity.
    /// </summary>
    private static float dxAdjustment;

    /// <summary>
    /// Null-safe passthrough to whichever logic is active, so an external logic can control its own
    /// visuals.
    /// </summary>
    public void ShowActiveTrajectory()
    {
        if (cannonLogic != null)
        {
            cannonLogic.ShowTrajectory();
        }
    }

    /* gets called from:
     * Canon.ShootBall()
     * Canon.SetLogic()
     */
    public void HideActiveTrajectory()
    {
        if (cannonLogic != null)
        {
            cannonLogic.HideTrajectory();
        }
    }

    /* gets called from:
     * Canon.HideActiveTrajectory()
     */
    public void HideTrajectory()
    {
        // Disables renderers only and leaves the dot objects active, which is why the activeSelf
        // check in Update still sees them as shown.
        for (int i = 0; i < cannonSight.Length; i++)
        {
            cannonSight[i].GetComponent<Renderer>().enabled = false;
        }
        canonHitPreFab.GetComponent<Renderer>().enabled = false;
    }

    /* gets called from:
     * Canon.ShowActiveTrajectory()
     */
    public void ShowTrajectory()
    {
        // Turns on every dot and the hit marker, regardless of where the last drawn arc stopped.
        for (int i = 0; i < cannonSight.Length; i++)
        {
            cannonSight[i].GetComponent<Renderer>().enabled = true;
        }
        canonHitPreFab.GetComponent<Renderer>().enabled = true;
    }
}
