/*
 * Runs a first-level tutorial as a small state machine driven by input and game events. On level 0
 * it pauses the game, hides the cannon and bucket, and waits in the swipe step, where a swipe
 * brings the cannon back and unpauses. A peg hit moves on to the clear-the-reds step, while a ball
 * lost without a hit replays the swipe step. Later ball losses can schedule the clear-reds prompt,
 * and OnDestroy detaches the handlers and brings the cannon and bucket back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FTUESwipeTut : MonoBehaviour {
    public GameObject DummyPeg;
    public GameObject DestroyRedPegs;
    public GameObject SwipeMov;
    public GameObject FTUEGradiant;
    public GameObject ClearAllReds; 
    public GameObject SwipeMovCannon;
    GameObject Cannon;
    GameObject Bucket;
    int showSwipeAgain = 0;
    int showClearAgain = 0;
    enum FTUEState {
        showSwipeTut, swipeTutRedExists, clearAllReds, playing
    }
    /// <summary>
    /// Starts as showSwipeTut, the enum's first value, on level 0; other levels go straight to
    /// playing.
    /// </summary>
    FTUEState ftueState;

    int lastNumberOfRedPegs;
    void Start() {

        if (Singleton<GameManager>.Instance.CurrentLevel == 0) {
            Singleton<GameManager>.Instance.SetGamePaused(true);
            Cannon = GameObject.FindGameObjectWithTag("Cannon");
            Cannon.SetActive(false);

            Bucket = GameObject.FindGameObjectWithTag("Bucket");
            Bucket.SetActive(false);

            ClearAllReds.GetComponent<Renderer>().sortingLayerName = "canon";
            ClearAllReds.GetComponent<Renderer>().sortingOrder = 0;

            DestroyRedPegs.SetActive(false);
            // These handlers stay attached until OnDestroy; on other levels none is attached, and
            // Cannon and Bucket stay null.
            Ball.OnDestroyed += HandleBallDestroyed;
            Pinn.OnPegHit += HandleOnPegHit;
            Singleton<AnalyticsManager>.Instance.Track("FTUE_show_swipe", new Dictionary<string, string> { { "again", showSwipeAgain.ToString() } });
        } else {
            ftueState = FTUEState.playing;
        }
        
    }

    void HandleOnPegHit() {
        if (ftueState == FTUEState.swipeTutRedExists) {
            ftueState = FTUEState.clearAllReds;
            SwipeMov.SetActive(false);
        }
    }


    void HandleBallDestroyed(bool inBucket) {
        if (ftueState == FTUEState.clearAllReds) {
            StartCoroutine(ShowClearReds(2.0f));
            Singleton<AnalyticsManager>.Instance.Track("FTUE_swipe_ball_hit");
        }
        else if (ftueState == FTUEState.swipeTutRedExists) {
            // No peg was hit during the shot, so the swipe step is shown again with the game
            // paused.
            Cannon.SetActive(false);
            SwipeMov.SetActive(true);
            SwipeMovCannon.SetActive(true);

            FTUEGradiant.SetActive(true);
            Singleton<GameManager>.Instance.SetGamePaused(true);
            ftueState = FTUEState.showSwipeTut;
            showSwipeAgain++;
            Singleton<AnalyticsManager>.Instance.Track("FTUE_show_swipe", new Dictionary<string, string> { { "again", showSwipeAgain.ToString() } });
        }
        else if (ftueState == FTUEState.playing){
            // In play, a ball lost without the red-peg count changing since the previous loss
            // sends the tutorial back to the clear-reds prompt; otherwise the new count is stored
            // for the next comparison.
            if (lastNumberOfRedPegs == Pinn.NumberOfCompletePegs && Singleton<GameManager>.Instance.CurLevelState == GameManager.PlayState.Playing) {
                ftueState = FTUEState.clearAllReds;
                StartCoroutine(ShowClearReds(2.0f));
            } else {
                lastNumberOfRedPegs = Pinn.NumberOfCompletePegs;
            }

        }
    }

    /// <summary>
    /// Only subscribed after the first swipe; the first shot after the clear-reds prompt hides it
    /// and moves to playing.
    /// </summary>
    void HandleOnShootBall() {
        if (ftueState == FTUEState.clearAllReds) {
            ClearAllReds.SetActive(false);
            ftueState = FTUEState.playing;

        }
        else if ( ftueState == FTUEState.swipeTutRedExists) {
            FTUEGradiant.SetActive(false);
        }
    }


    IEnumerator ShowClearReds(float seconds) {
        // The tracked 'again' value is the count before this call, so the first showing reports 0.
        Singleton<AnalyticsManager>.Instance.Track("FTUE_show_clear_reds", new Dictionary<string, string> { { "again", showClearAgain.ToString() } });
        showClearAgain++;
        Singleton<GameManager>.Instance.SetGamePaused(true);

        yield return new WaitForSeconds(seconds);
        DestroyRedPegs.SetActive(true);
        ClearAllReds.SetActive(true);
        Destroy(DummyPeg);
        // Resets the baseline that HandleBallDestroyed compares against in the playing state.
        lastNumberOfRedPegs = 9;
        Singleton<GameManager>.Instance.SetGamePaused(false);
        
    }

    void Update() {
        if ( ftueState == FTUEState.showSwipeTut) {
            
            //When the player moves a finger on the screen, or in the OSX editor there is a mouse button input
            if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) ||
                (Application.platform == RuntimePlatform.OSXEditor && Input.GetMouseButtonDown(0))) {

                Cannon.SetActive(true);
                SwipeMovCannon.SetActive(false);
                // Removing before adding keeps a single subscription even if the swipe step is
                // reached more than once.
                Canon.OnShootBall -= HandleOnShootBall;
                Canon.OnShootBall += HandleOnShootBall;

                Singleton<GameManager>.Instance.SetGamePaused(false);
                ftueState = FTUEState.swipeTutRedExists;
            }
        }
    }

    void OnDestroy() {
        Ball.OnDestroyed -= HandleBallDestroyed;
        Pinn.OnPegHit -= HandleOnPegHit;
        Canon.OnShootBall -= HandleOnShootBall;


        if (Cannon) {
            Cannon.SetActive(true);
        }
        if (Bucket) {
            Bucket.SetActive(true);
        }
    }

}
