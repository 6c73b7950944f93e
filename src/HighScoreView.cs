/*
 * Builds the leaderboard for CurrentLevel. When logged out it shows a connect panel and only the
 * player's own score. When logged in it fills a scroll area with HighScoreFriend rows for friends,
 * inserts the player's row before the first friend with a lower score, and adds optional invite
 * buttons after them. Rows are spaced by FriendObjectHeight, and the scroll content length is
 * recomputed from the row counts. Login, score updates and button clicks arrive as events
 * subscribed while the view is enabled. Pictures load asynchronously and are assigned through
 * SetFriendImage.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class HighScoreView : MonoBehaviour
{
    /// <summary>
    /// Singleton instance refrence
    /// </summary>
    public static HighScoreView Instance;

    /// <summary>
    /// Parsed once in Start and copied onto every row that AppendHighScore creates.
    /// </summary>
    private HeartButtonBehaviour heartBehaviour;

    public HighScoreFriend HighScoreFriendPrefab;
    public InviteFriendsSingleButton HighScoreInvitePrefab;

    public GameObject NotConnectedGameObject;
    public GameObject ConnectedGameObject;
    public GameObject NotConnectedInfo;
    public GameObject NotConnectedLoading;

    public tk2dUIScrollableArea ScrollableArea;
    public Transform FriendsTransform;
    public HighScoreFriend UserHighScoreObject;
    public Transform topLocator;
    public Transform bottomLocator;
    public MAButton ConnetButton;

    /// <summary>
    /// Holds the last state passed to ToggleViewState; Start reads it right after that call to pick
    /// between the single own-score row and the full leaderboard.
    /// </summary>
    private bool connected;
    private List<HighScoreFriend> friendsList; // List of friends high scores
    private List<InviteFriendsSingleButton> inviteFriendsList; // List of invite friends buttons

    // Invite friends feature
    public GameObject InviteFriendsGameObject;
    public MAButton InviteFriendsButton;
    private bool showInviteFriendsButton = false;

    /// <summary>
    /// Static, so one value is shared by every instance. A value of 0 makes Start stop after setup,
    /// with no view toggling or data load.
    /// </summary>
    public static int CurrentLevel = 1;
    /// <summary>
    /// Vertical spacing between rows in local units: row n is placed at y = -n ×
    /// FriendObjectHeight.
    /// </summary>
    public float FriendObjectHeight = 1f;

    // When showing leaderboard with invite friends button, the visual area should be bigger to show the button
    public float ScrollInviteFriendsVisibleAreaLength = 3.5f;
    public string ScreenSource = "leaderboard";

    void Start()
    {
        Instance = this;
        friendsList = new List<HighScoreFriend>();
        inviteFriendsList = new List<InviteFriendsSingleButton>();

        // Parsing ignores case, so "send" maps to Send. A value that is not an enum member makes
        // Enum.Parse throw, which ends Start early.
        heartBehaviour = (HeartButtonBehaviour)Enum.Parse(typeof(HeartButtonBehaviour), SettingsData.GetDefault("leaderboard_heart_behaviour", "send"), true);

        if (CurrentLevel == 0)
        {
            return;
        }

        ToggleViewState(SocialManager.IsLoggedInVisual, true); // Show/Hide the "Facebook Connect" view

        if (SettingsData.GetDefaultBool("leaderboard_invite_friends_button", true))
        {
            showInviteFriendsButton = true;
        }

        // Logged out: only the own-score row is filled, with the player's name, score and picture.
        if (!connected)
        {
            var playerScore = ScoresDataHelper.Instance.GetPlayerScore(CurrentLevel);

            SetUserHighScore(
                SocialManager.Instance.UserName,
                playerScore.ToString(),
                SocialManager.Instance.UserFbId);
        }
        else
        {
            RefreshLeaderboard();
            ShowInviteFriendsGameObject();
        }
    }

    void OnEnable()
    {
        ConnetButton.OnClicked += HandleOnConnectClicked;
        SocialManager.OnFacebookLogin += HandleOnFacebookLogin;
        ScoresDataHelper.OnScoresUpdate += HandleOnScoresUpdate;
        InviteFriendsButton.OnClicked += HandleOnInviteFriendsClicked;
    }

    void OnDisable()
    {
        ConnetButton.OnClicked -= HandleOnConnectClicked;
        SocialManager.OnFacebookLogin -= HandleOnFacebookLogin;
        ScoresDataHelper.OnScoresUpdate -= HandleOnScoresUpdate;
        InviteFriendsButton.OnClicked -= HandleOnInviteFriendsClicked;
    }

    void HandleOnInviteFriendsClicked(GameObject gameObject)
    {
        var source = "leaderboard";
        // An empty ScreenSource falls back to "leaderboard", giving the event
        // "leaderboard_invite_friends_clicked".
        if (!string.IsNullOrEmpty(ScreenSource))
        {
            source = ScreenSource;
        }

        AnalyticsManager.Instance.Track(source + "_invite_friends_clicked");
        ActionManager.Instance.HandleActionSynced(ShowInvite);
    }

    void ShowInvite(Action onComplete)
    {
        InviteFriendsController.ShowControllerByBehaviour(
            ScreenSource,
            SettingsData.GetDefault("invite_leaderboard_behavior", null),
            onComplete);
    }


    void ShowInviteFriendsGameObject()
    {
        if (showInviteFriendsButton)
        {
            // The visible area is enlarged to leave room for the invite button below the list.
            ScrollableArea.VisibleAreaLength = ScrollInviteFriendsVisibleAreaLength;
            InviteFriendsGameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Connect button click handler
    /// </summary>
    /// <param name="gameObject"></param>
    void HandleOnConnectClicked(GameObject gameObject)
    {
        // The info panel is swapped for a loading indicator until the login result calls
        // ToggleViewState.
        NotConnectedInfo.SetActive(false);
        NotConnectedLoading.SetActive(true);
        SocialManager.Instance.Login("leaderboard");
    }
    /// <summary>
    /// Facebook login handler
    /// </summary>
    /// <param name="isSuccess"></param>
    void HandleOnFacebookLogin(bool isSuccess)
    {
        // A successful login passes showLeaderboard false, so the panels stay as they are until a
        // score update calls ToggleViewState(true, true).
        ToggleViewState(isSuccess, false);
    }

    /// <summary>
    /// Score update from field handler
    /// </summary>
    /// <param name="isSuccess"></param>
    void HandleOnScoresUpdate(bool isSuccess)
    {
        // The view is redrawn and forced to the leaderboard whatever isSuccess is.
        RefreshLeaderboard();
        ToggleViewState(true, true);
    }

    /// <summary>
    /// Refresh leaderboard view
    /// </summary>
    void RefreshLeaderboard()
    {


        SocialManager.RefreshInboxOutboxTexts();

        // Old rows are removed first, so a refresh never duplicates entries.
        ClearHighScores();

        var playerScoreAppended = false;
        var playerScore = ScoresDataHelper.Instance.GetPlayerScore(CurrentLevel);

        var friendScores = ScoresDataHelper.Instance.GetFriendScores(CurrentLevel);

        if (friendScores != null)
        {
            foreach (ScoresDataHelper.ScoreDetails scoreDetailsFromList in friendScores)
            {
                // The comparison is strictly greater, so a tie puts the player after that friend.
                // With player 150 and friends 200, 120 and 90, the rows read 200, 150, 120, 90,
                // ranked 1 to 4.
                if (playerScoreAppended == false && playerScore > scoreDetailsFromList.Score)
                {
                    playerScoreAppended = true;
                    AppendHighScore(
                        SocialManager.Instance.UserName,
                        playerScore.ToString(),
                        false,
                        SocialManager.Instance.UserFbId);
                }

                bool hasButton;

                // The heart is shown only when the friend record allows the action this view uses.
                if (heartBehaviour == HeartButtonBehaviour.Send)
                {
                    hasButton = scoreDetailsFromList.User.CanSendLife;
                }
                else
                {
                    hasButton = scoreDetailsFromList.User.CanRequestLife;
                }

                AppendHighScore(
                   scoreDetailsFromList.User.Name,
                   scoreDetailsFromList.Score.ToString(),
                   hasButton,
                   scoreDetailsFromList.User.FacebookId);
            }
        }

        // Places the player last when no friend scored lower, or when there are no friend scores
        // at all.
        if (playerScoreAppended == false)
        {
            playerScoreAppended = true;
            AppendHighScore(
                SocialManager.Instance.UserName,
                playerScore.ToString(),
                false,
                SocialManager.Instance.UserFbId);
        }

        // The count is read from settings on each pass; the default of 0 adds no invite rows.
        for (int i = 0; i < SettingsData.GetDefaultInt("leaderboard_invite_buttons_count", 0); i++)
        {
            InviteFriendsSingleButton inviteGameObject = (InviteFriendsSingleButton)Instantiate(HighScoreInvitePrefab);

            inviteGameObject.ScreenSource = ScreenSource;

            inviteGameObject.transform.parent = FriendsTransform;
            // Invite rows stack below every friend row: with 4 rows and height 1, two invite
            // buttons sit at y -4 and -5.
            inviteGameObject.transform.localPosition = new Vector3(0, -1 * friendsList.Count * FriendObjectHeight + -1 * inviteFriendsList.Count * FriendObjectHeight, 0);
            inviteGameObject.transform.localScale = Vector3.one;

            inviteFriendsList.Add(inviteGameObject);
        }
        CalculateContentLength();
        
    }

    /// <summary>
    /// Toggle which view to show (facebook login view or leaderboard)
    /// </summary>
    /// <param name="_connected"></param>
    public void ToggleViewState(bool _connected, bool showLeaderboard)
    {
        // The flag is stored even when the panels are left unchanged.
        connected = _connected;

        if (connected)
        {
            // Connected with showLeaderboard false leaves both panels as they were.
            if (showLeaderboard)
            {
                NotConnectedGameObject.SetActive(false);
                ShowInviteFriendsGameObject();
                ConnectedGameObject.SetActive(true);
            }
        }
        else
        {
            NotConnectedGameObject.SetActive(true);
            ConnectedGameObject.SetActive(false);
            NotConnectedInfo.SetActive(true);
            NotConnectedLoading.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the user high score.
    /// </summary>
    /// <param name="score"></param>
    public void SetUserHighScore(string friendName, string score, string fbId)
    {
        // Only the text before the first space is shown. A null name would throw here.
        friendName = friendName.Split(' ')[0];

        UserHighScoreObject.FriendName = friendName;
        UserHighScoreObject.FriendScore = score;
        // The rank is cleared only for a score of "0"; otherwise the own row keeps whatever rank
        // text it already has.
        if (score == "0")
        {
            UserHighScoreObject.FriendRank = "";
        }

        // Set image
        if (!string.IsNullOrEmpty(fbId))
        {

            // The row itself is passed as callback data, so SetFriendImage knows which row to fill
            // when the picture arrives.
            SocialManager.Instance.GetImage(fbId, SetFriendImage, UserHighScoreObject , width: 65, height: 60 );
        }
    }

    /// <summary>
    /// Appends a new user high score.
    /// </summary>
    /// <param name="friendScore"></param>
    public void AppendHighScore(string friendName, string friendScore, bool hasLifeButton, string fbId)
    {
        friendName = friendName.Split(' ')[0];

        HighScoreFriend highScoreFriendGameObject = (HighScoreFriend)Instantiate(HighScoreFriendPrefab);

        highScoreFriendGameObject.FriendName = friendName;
        highScoreFriendGameObject.FriendScore = friendScore;
        if (friendScore == "0")
        {
            highScoreFriendGameObject.FriendRank = "";
        }
        else
        {
            // The rank is the row's position: rows already added plus one, the player's row
            // included. Rows with score "0" get no rank but still take a position.
            highScoreFriendGameObject.FriendRank = "" + (friendsList.Count + 1); //Add rank for each friend
        }
        highScoreFriendGameObject.FacebookId = fbId;


        // Set image
        if (!string.IsNullOrEmpty(fbId))
        {
            SocialManager.Instance.GetImage(fbId, SetFriendImage, highScoreFriendGameObject , width: 65, height: 60);
        }
       

        highScoreFriendGameObject.transform.parent = FriendsTransform;
        // The position is computed before the Add below, so the first row sits at y 0.
        highScoreFriendGameObject.transform.localPosition = new Vector3(0, -1 * friendsList.Count * FriendObjectHeight, 0);
        highScoreFriendGameObject.transform.localScale = Vector3.one;

        if (highScoreFriendGameObject.SendLifeButton)
        {

            if (hasLifeButton)
            {

                highScoreFriendGameObject.SendLifeButton.gameObject.SetActive(true);
            }
            else
            {

                highScoreFriendGameObject.SendLifeButton.gameObject.SetActive(false);
            }
        }

        // Gives the row the scroll edges it fades against in its Update.
        highScoreFriendGameObject.topPosition = topLocator;
        highScoreFriendGameObject.bottomPosition = bottomLocator;
        highScoreFriendGameObject.heartBehaviour = heartBehaviour;

        friendsList.Add(highScoreFriendGameObject);
        CalculateContentLength();
    }

    public void ClearHighScores()
    {
        foreach (HighScoreFriend highScoreFriend in friendsList)
        {
            // Destroy is deferred to the end of the frame, but the lists are cleared now, so new
            // rows start again from position 0.
            Destroy(highScoreFriend.gameObject);
        }
        friendsList.Clear();

        foreach (InviteFriendsSingleButton inviteFriend in inviteFriendsList)
        {
            Destroy(inviteFriend.gameObject);
        }
        inviteFriendsList.Clear();
    }

    void CalculateContentLength()
    {
        // Each row and each invite button take one slot; 5 rows plus 2 invites with height 1 give
        // a length of 7.
        ScrollableArea.ContentLength = (friendsList.Count * FriendObjectHeight) + (inviteFriendsList.Count * FriendObjectHeight);
    }

    void SetFriendImage(Sprite sprite, object data)
    {
        HighScoreFriend highScoreFriend = (HighScoreFriend)data;
      
        // Unity's null check is also true for a row destroyed by ClearHighScores before its
        // picture arrived, so late images are dropped.
        if (sprite != null && highScoreFriend != null)
        {
            highScoreFriend.FriendImage = sprite;
        }
        
    }
}
