/*
 * Shows a Google Play menu screen whose buttons open achievements, the leaderboard or quests
 * through ExecuteWhenNetworkReachable. It connects to Play Games instead when the user is not
 * signed in. A static flag records that a Google Play flow was started and is read through
 * IsGooglePlayInProgress. The flag is cleared when the component disables or the app resumes from
 * pause.
 */
using UnityEngine;

public class GooglePlayDialogController : MonoBehaviour 
{
    private const string ScreenID = "GooglePlayDialog";

	public GameObject RootElement;
    public MAButton CloseButton;
    public MAButton AchievementsButton;
    public MAButton LeaderboardButton;
    public MAButton QuestsButton;

    /// <summary>
    /// Set by each Show method before it opens a UI or connects, whether or not that call succeeds.
    /// </summary>
    private static bool isGooglePlayInProgress;

    public static bool IsGooglePlayInProgress
    {
        get { return isGooglePlayInProgress; }
    }

    public static void Show()
    {
        Application.LoadLevelAdditive(ScreenID);
    }

    private void Start () 
	{
        UIManager.PushScreen(ScreenID, false);
	}

    private void OnEnable()
    {
        AppHelper.OnBackPressed += HandleBackPressed;
        CloseButton.OnClicked += HandleCloseClicked;
        AchievementsButton.OnClicked += HandleAchievementsClicked;
        LeaderboardButton.OnClicked += HandleLeaderboardsClicked;
        QuestsButton.OnClicked += HandleQuestsClicked;
    }

    private void OnDisable()
    {
        // Clears the flag here so closing the dialog does not leave it set.
        isGooglePlayInProgress = false;
        AppHelper.OnBackPressed -= HandleBackPressed;
        CloseButton.OnClicked -= HandleCloseClicked;
        AchievementsButton.OnClicked -= HandleAchievementsClicked;
        LeaderboardButton.OnClicked -= HandleLeaderboardsClicked;
        QuestsButton.OnClicked -= HandleQuestsClicked;
    }
	
    private void HandleBackPressed()
    {
        HandleCloseClicked(null);
    }

    private void HandleCloseClicked(GameObject gameObject)
    {
        UIManager.PopScreen();

        RootElement.SetActive(false);
        Destroy(RootElement);
    }

    private void HandleAchievementsClicked(GameObject gameObject)
    {
        // Passes ShowAchievements to ExecuteWhenNetworkReachable instead of calling it directly,
        // which ties the action to network reachability.
        AppHelper.ExecuteWhenNetworkReachable(ShowAchievements, null);
    }

    private void ShowAchievements()
    {
        isGooglePlayInProgress = true;

        if (SocialManager.Instance.IsLoggedInGooglePlayGames())
        {
            AnalyticsManager.Instance.Track("open_achievements");
            SA_Singleton<GooglePlayManager>.instance.showAchievementsUI();
        }
        else
        {
            // When the user is not signed in this only starts a connection; this method does not
            // open the achievements UI.
            SA_Singleton<GooglePlayConnection>.instance.connect();
        }
    }

    private void HandleLeaderboardsClicked(GameObject gameObject)
    {
        AppHelper.ExecuteWhenNetworkReachable(ShowLeaderboards, null);
    }

    private void ShowLeaderboards()
    {
        isGooglePlayInProgress = true;

        if (SocialManager.Instance.IsLoggedInGooglePlayGames())
        {
            AnalyticsManager.Instance.Track("open_leaderboards");
            // Opens the single leaderboard named by SocialManager.LEADERBOARD_NAME, not a list of
            // boards.
            SA_Singleton<GooglePlayManager>.instance.showLeaderBoard(SocialManager.LEADERBOARD_NAME);
        }
        else
        {
            SA_Singleton<GooglePlayConnection>.instance.connect();
        }
    }

    private void HandleQuestsClicked(GameObject gameObject)
    {
        AppHelper.ExecuteWhenNetworkReachable(ShowQuests, null);
    }

    private void ShowQuests()
    {
        isGooglePlayInProgress = true;

        if (SocialManager.Instance.IsLoggedInGooglePlayGames())
        {
            AnalyticsManager.Instance.Track("open_quests");
            SA_Singleton<GooglePlayQuests>.instance.ShowQuests();
        }
        else
        {
            SA_Singleton<GooglePlayConnection>.instance.connect();
        }
    }

    /// <summary>
    /// Resuming the app (pauseStatus false) clears the flag, while pausing leaves it as it is.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if(!pauseStatus)
            isGooglePlayInProgress = false;
    }
}
