/*
 * Turns a hit into three firework trails shot from the peg. The power-up forwards its position and
 * hit velocity to the applier on the shared configuration object, which pauses the game, plays the
 * fuse sound and starts Fire. Before each trail, Fire waits for FireNext. TrailVanished counts
 * trails down, and at zero the Done trigger is set; the game is unpaused once the out animation
 * ends.
 */
using System.Collections;
using UnityEngine;
using System;
using Random = UnityEngine.Random;

/// <summary>
/// This class is used to break a ball into 3 balls after that ball was destroyed
/// </summary>
public class TripleFireworksPowerUp : PowerUpBase
{
    public TripleFireworksPowerUp()
    {
    }


    public override void ApplyPowerUp()
    {
        PowerUp.ConfigurationGameObject.GetComponent<TripleFireworksPowerupApplier>().Apply(Position,HitVelocity);
    }
}

public class TripleFireworksPowerupApplier : MonoBehaviour
{
    int TrailsLeft;
    int TrailsToShoot;
    public GameObject TailGameObject;
    public Color[] TrailsColors;
    Vector3 pegPosition;
    public float FireDelay;
    public Transform BlueGlow;
    public AudioClip fuseSound;
    public AudioClip[] explosionsSound;
    int explosionNum = 0;
    float shootAngleOffset;

    bool shouldFireNext;

    public void Apply(Vector3 pegPosition, Vector2 hitVelocity)
    {
        TrailsLeft = TrailsToShoot = 3;
        this.pegPosition = pegPosition;
        GameManager.Instance.SetGamePaused(true);
        gameObject.SetActive(true);
        BlueGlow.position = pegPosition; 

        // Vector2.Angle is unsigned (0 to 180), so the cross product's sign picks the side: a hit
        // velocity of (1,0) leaves 90, while (-1,0) gives z = 1 and becomes 270.
        shootAngleOffset = Vector2.Angle(-hitVelocity, Vector2.up);

        if (Vector3.Cross((-hitVelocity), Vector2.up).z > 0)
            shootAngleOffset = 360 - shootAngleOffset;

        GameManager.Instance.PlayFx(fuseSound);

        StartCoroutine(Fire());
    }

    public IEnumerator Fire()
    {
        for (int i = 0; i < TrailsToShoot; ++i)
        {
            // Clearing the flag here discards any earlier FireNext call, so each trail needs its
            // own call.
            shouldFireNext = false;
            while (!shouldFireNext)
            {
                yield return null;
            }

            GameObject trail = Instantiate(TailGameObject);
            // Trails are spaced 120 degrees apart from the offset, e.g. 90, 210 and 330 for an
            // offset of 90; TrailsColors needs at least three entries.
            trail.GetComponent<FireworkTrail>().Go(this, pegPosition, i * 360f / TrailsToShoot + shootAngleOffset, TrailsColors[i]);
        }
    }

    public void FireNext()
    {
        shouldFireNext = true;
    }

    public void TrailVanished()
    {
        TrailsLeft--;
        PlayExplosionSound();
        if (TrailsLeft == 0)
        {
            GetComponent<Animator>().SetTrigger("Done");
            StartCoroutine(FinishPowerup());
        }
    }

    IEnumerator FinishPowerup()
    {
        Animator anim = GetComponent<Animator>();

        // One frame passes after the Done trigger, then the loop polls until the animator leaves
        // Powerup_TripleFireworksOut.
        yield return null;
        while (anim.GetCurrentAnimatorStateInfo(0).IsName("Powerup_TripleFireworksOut")) { yield return null; }

        Finished();

        yield return null;
    }

    public void Finished()
    {
        GameManager.Instance.SetGamePaused(false);
        gameObject.SetActive(false);
    }

    public void PlayExplosionSound()
    {
        // Clips play in turn and wrap to the start; with two clips, three explosions play 0, 1, 0.
        // The index is not reset by Apply.
        GameManager.Instance.PlayFx(explosionsSound[explosionNum]);
        explosionNum++;
        if (explosionNum >= explosionsSound.Length)
            explosionNum = 0;
    }
}
