/*
 * Keeps a shared hit budget for a set of bumper walls. On first activation, CreateWalls lowers the
 * bucket, shows the counter and enables the walls one at a time while paused, waiting out each
 * intro animation. Every wall hit spends one hit. When the count drops below 1, or the last peg is
 * hit, the walls are removed, the bucket rises and PowerupFinished is invoked.
 */
using UnityEngine;
using System.Collections;

public class WallContainer : MonoBehaviour
{
    public System.Action PowerupFinished;
    public WallPart[] walls;

    public tk2dTextMesh hitText;

    public AudioClip CreationSound;
    public AudioClip RemovalSound;

    private int wallHitCount;
    private bool active;

    public void CreateWalls(int count)
    {
        // Adding to the current count lets power-ups stack, e.g. 3 left plus 8 gives 11.
        UpdateHits(wallHitCount + count);
        GameManager.Instance.PlayFx(CreationSound);  
        
        if (!active)
        {
            active = true;
            Pinn.OnLastPegHit += HandleOnLastPegHit;
            StartCoroutine(InitiateWalls());
            Bucket.MainBucket.SetBucketDown();
            hitText.gameObject.SetActive(true);
        }
    }

    void UpdateHits(int count)
    {
        wallHitCount = count;
        hitText.text = wallHitCount + " HITS";
        if (wallHitCount < 1)
        {
            active = false;
            Bucket.MainBucket.SetBucketUp();
            hitText.gameObject.SetActive(false);
            RemoveWalls();
            PowerupFinished();
            // Unsubscribes here and in OnDestroy, matching the single subscription made on
            // activation.
            Pinn.OnLastPegHit -= HandleOnLastPegHit;
        }
    }

    IEnumerator InitiateWalls()
    {
        GameManager.Instance.SetGamePaused(true);
        foreach (WallPart wall in walls)
        {
            wall.EnableWall();
            wall.OnWallHit += wallHitEvent;
            // The one-frame wait comes before GetIntroAnimLength reads the animator's current
            // state.
            yield return null;
            yield return new WaitForSeconds(wall.GetIntroAnimLength());
        }
        GameManager.Instance.SetGamePaused(false);
    }

    void RemoveWalls()
    {
        GameManager.Instance.PlayFx(RemovalSound);
        foreach (WallPart wall in walls)
        {
            wall.OnWallHit -= wallHitEvent;
            wall.DisableWall();
        }
    }

    void OnDestroy()
    {
        Pinn.OnLastPegHit -= HandleOnLastPegHit;
    }

    void HandleOnLastPegHit()
    {
        UpdateHits(0);
    }

    void wallHitEvent()
    {
        UpdateHits(wallHitCount - 1);
    }
}
