/*
 * Eases the object from StartPosition to EndPosition over one second. On the first frame that
 * progress reaches 1, it plays the bonus sound if set, puts FreeBallText on the badge and starts
 * the badge's animation, adds one ball to the GameManager when shouldGiveBall is set, and destroys
 * itself.
 */
using UnityEngine;

public class FakeBallAnimation : MonoBehaviour
{
    public SpriteRenderer FakeSpriteRenderer;
    public Vector2 StartPosition;
    public Vector2 EndPosition;
    public string FreeBallText = "Rebound!";
    public BadgeAnimationController PowerUpImage;
    public AudioClip BallBonusSfx;
    public bool shouldGiveBall = false;

    /// <summary>
    /// Duration in seconds; rate = 1/time advances progress from 0 to 1 over that span, so 1 s
    /// gives a rate of 1 per second.
    /// </summary>
    private float time = 1f;
    private float progress = 0;
    private float rate;

    #region MonoBehavior

    void Start()
    {
        rate = 1 / time;
    }

    // Update is called once per frame
    void Update()
    {
        if (progress < 1)
        {
            // Position is written from progress before it is advanced, so no frame writes the
            // position at exactly progress 1.
            transform.position = Utils.easeSineX3SineOut(StartPosition, EndPosition, progress);
            progress += rate * Time.deltaTime;
        }
        else
        {
            if (BallBonusSfx)
            {
                Singleton<GameManager>.Instance.PlayFx(BallBonusSfx);
            }
            if (PowerUpImage && PowerUpImage.PowerUpFreeBallTextMesh)
            {
                PowerUpImage.PowerUpFreeBallTextMesh.text = FreeBallText;
                PowerUpImage.StartAndStopAnimation();
            }
            if (shouldGiveBall)
            {
                Singleton<GameManager>.Instance.AddBalls(1);
            }
            Destroy(this.gameObject);
        }
    }

    #endregion
}
