/*
 * Runs the level-complete screen. Start counts the score up over ScoreTime seconds, and when
 * counting ends the star animation plays with the star count taken from the level's score
 * thresholds. After the animation plus a short pause, a coroutine builds a context of level, score
 * and friend results, tracks which friends were beaten, and evaluates the level_complete_dialog
 * rules. Next and back both load the map, while restart reloads the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelCompleteController : MonoBehaviour
{
    private const string ScreenID = "LevelComplete";
    private const float ScoreTime = 2.4f;

    public TextCounter ScoreTextCounter;
    public tk2dTextMesh LevelTextMesh;
    public Animator StarAnimator;
    public MAButton RestartButton;
    public MAButton NextButton;
    public GameObject FlashingLights;

    /// <summary>
    /// Star count computed in Start and handed to the animator once the score counter finishes.
    /// </summary>
    private int stars;

    private void Start()
    {
        LevelParams levelParams = LevelOperator.GetLevelParams(GameManager.Instance.CurrentLevel);

        stars = levelParams.GetStarsForScore(GameManager.Instance.LevelScore);
        UIManager.PushScreen(ScreenID, false);
        ScoreTextCounter.TextFormat = "{0:n0}";
        ScoreTextCounter.CountTo(GameManager.Instance.LevelScore, ScoreTime);
        // The handler removes itself when it runs, so the stars play only once.
        ScoreTextCounter.OnDoneCounting += ScoreTextCounter_OnDoneCounting;

        LevelTextMesh.text = string.Format("Level {0}", GameManager.Instance.CurrentLevel);

        // The flashing lights show only for a three-star result.
        if (stars == 3)
        {
            FlashingLights.SetActive(true);
        }
    }

    private void OnEnable()
    {
        NextButton.OnClicked += HandleOnNextClicked;
        RestartButton.OnClicked += HandleOnRestartClicked;
        AppHelper.OnBackPressed += HandleOnBackPressed;
    }

    private void OnDisable()
    {
        NextButton.OnClicked -= HandleOnNextClicked;
        RestartButton.OnClicked -= HandleOnRestartClicked;
        AppHelper.OnBackPressed -= HandleOnBackPressed;
    }

    private void HandleOnBackPressed()
    {
        // A back press acts like Next and returns to the map.
        HandleOnNextClicked(null);
    }

    private void HandleOnRestartClicked(GameObject gameObject)
    {
        var paramsDictionary = new Dictionary<string, string>
        {
            {"screen", "success"}
        };
        AnalyticsManager.Instance.Track("retry_tapped", paramsDictionary);
        GameManager.Instance.RestartLevel();
    }

    private void HandleOnNextClicked(GameObject gameObject)
    {
        // The first-level Next tap is tracked with TrackOnce.
        if (GameManager.Instance.CurrentLevel == 1)
            Singleton<AnalyticsManager>.Instance.TrackOnce("FTUE_level1_next");
        GameManager.Instance.LoadMap("level_complete");
    }


    private void ScoreTextCounter_OnDoneCounting()
    {
        ScoreTextCounter.OnDoneCounting -= ScoreTextCounter_OnDoneCounting;
        StarAnimator.SetInteger("Stars", stars);

        StartCoroutine(WaitForStarsAnimationComplete());
    }

    private IEnumerator WaitForStarsAnimationComplete()
    {
        // Waits one frame so the animator can act on the new Stars value before its current
        // state's length is read.
        yield return null;

        AnimatorStateInfo animatorStateInfo = StarAnimator.GetCurrentAnimatorStateInfo(0);
        // Holds for the star animation's length plus 0.3 seconds; a 1.5 second state waits 1.8
        // seconds.
        yield return new WaitForSeconds(animatorStateInfo.length + 0.3f);

        int level = GameManager.Instance.CurrentLevel;
        Dictionary<string, object> contextParams = new Dictionary<string, object>();
        contextParams["level"] = level;
        contextParams["top5percent"] =
            (GameManager.Instance.LevelScore >= LevelOperator.GetLevelParams(level).GetTop5PercentScore());
        contextParams["prev_score"] = GameManager.Instance.PrevScore;
        contextParams["new_score"] = GameManager.Instance.LevelScore;
        contextParams["score_improved"] = GameManager.Instance.LevelScore > GameManager.Instance.PrevScore;
        var newScore = GameManager.Instance.LevelScore;
        var oldScore = GameManager.Instance.PrevScore;
        var isFriendBeaten = BeatYourFriendController.IsFriendPassed(level, newScore, oldScore);
        contextParams["friend_passed"] = isFriendBeaten;

        if (isFriendBeaten)
        {
            var scores = ScoresDataHelper.Instance.GetScoresInLevel(level);
            if (scores != null)
            {
                // Index of the player's own entry, or -1 if absent, in which case the scan below
                // covers every entry from index 0.
                var myRank =
                    scores.FindIndex(sd => sd.User.FacebookId == SocialManager.Instance.UserFbId);

                var friendsList = "[";
                // Collects the other players listed after the player whose scores exceed the
                // player's previous score. With the player at index 1 and entries 2 and 3 both
                // above oldScore, the result is "[id2,id3]".
                for (var i = myRank + 1; i < scores.Count; i++)
                {
                    if (scores[i].User.FacebookId != SocialManager.Instance.UserFbId &&
                        scores[i].Score > oldScore)
                    {
                        // The first id needs no leading comma.
                        if (friendsList == "[")
                        {
                            friendsList = friendsList + scores[i].User.FacebookId;
                        }
                        else
                        {
                            friendsList = friendsList + "," + scores[i].User.FacebookId;
                        }
                    }
                }

                friendsList = friendsList + "]";

                var paramsDict = new Dictionary<string, string>();
                paramsDict["friends"] = friendsList;
                AnalyticsManager.Instance.Track("friend_beaten", paramsDict);
            }
        }

        // Evaluated whether or not a friend was beaten; friend_passed tells the rules which case
        // applies.
        Singleton<ActionManager>.Instance.EvaluateRules("level_complete_dialog", null, contextParams);
    }

    private void OnDestroy()
    {
        // Covers a screen destroyed before counting finished; removing a handler that is not
        // subscribed has no effect.
        ScoreTextCounter.OnDoneCounting -= ScoreTextCounter_OnDoneCounting;
    }
}
