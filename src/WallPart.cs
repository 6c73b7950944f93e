using UnityEngine;
using System.Collections;


public class WallPart : MonoBehaviour
{
    /// <summary>
    /// WallContainer sets this. It is invoked without a null check on every collision.
    /// </summary>
    [HideInInspector]
    public System.Action OnWallHit;

    public ParticleSystem[] starParticles;

    public float directionChangeForce;
    public float onHitForceAdded;

    public AudioClip HitSound;

    private Vector3 prevVelocity;
    private Animator anim;
    private Sprite defaultSprite;

    void Start()
    {
        // Starts at (1,1,1), so the first hit never gets the sideways nudge.
        prevVelocity = Vector3.one;
        anim = GetComponent<Animator>();
        defaultSprite = GetComponent<SpriteRenderer>().sprite;

        foreach (ParticleSystem p in starParticles)
            p.gameObject.SetActive(true);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Any collision, not just a ball, plays the animation and sound, adds force and counts as
        // a hit.
        anim.SetTrigger("Hit");
        GameManager.Instance.PlayFx(HitSound);  

        if(col.gameObject.GetComponent<Ball>())
        {
            col.gameObject.GetComponent<Ball>().SetTrail(Ball.TrailType.Starry);
        }

        StartCoroutine(AddBallForce(col.rigidbody));
        Camera.main.GetComponent<CameraShaker>().Shake(-transform.right, 0.15f, 0.6f, 15f);

        ShowParticles();
        OnWallHit();
    }

    IEnumerator AddBallForce(Rigidbody2D ball)
    {
        // Waits 0.06 s so physics has applied the bounce before the velocity is adjusted.
        yield return new WaitForSeconds(0.06f);
        //you have to check if the ball is distant also of the previous shot.. because x is the same (have only diff with y) , but also y cound be 0 , so you have to check both axes
        if (Mathf.Abs(ball.velocity.x) < 0.4f &&  Mathf.Abs(prevVelocity.x)<0.4f  ) //Ball isn't moving right/left
            ball.velocity += new Vector2(directionChangeForce, 0); //Add small force

        // Scales velocity by (1 + onHitForceAdded). Example: (0, 3) with 0.2 becomes (0, 3.6).
        ball.velocity += ball.velocity * onHitForceAdded; // add force depending of the way the ball is moving , if the ball is moving up . it adds more up force
        // Stored per wall and shared across hits by any ball.
        prevVelocity = ball.velocity; // keep track of prev velocity

    }

    private void ShowParticles()
    {
        foreach (ParticleSystem p in starParticles)
        {
            // Stop then Play restarts the burst even mid-emission.
            p.Stop();
            p.Play();
        }
    }

    public float GetIntroAnimLength()
    {
        // Length of the animator's current state. InitiateWalls reads it one frame after enabling
        // the wall.
        return anim.GetCurrentAnimatorStateInfo(0).length;
    }

    public void EnableWall()
    {
        gameObject.SetActive(true);
    }

    public void DisableWall ()
    {
        ShowParticles();
        anim.Play("Idle");
        // Resets the sprite so a re-enabled wall shows its default look.
        GetComponent<SpriteRenderer>().sprite = defaultSprite;
        gameObject.SetActive(false);
    }
}
