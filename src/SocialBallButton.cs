/*
 * Drives an in-game extra-ball button whose click behaviour depends on a state chosen by
 * SetupDisplayedMode. The states cover no network, not logged in, a pending ball request from a
 * friend, or asking friends. A click first unsubscribes its own handler and fires onClick. It then
 * pauses the game and shows a popup, or spends the request and launches a free-ball animation.
 * endPause invokes onFail and unpauses. The static actions and flags are shared by every instance.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;


public class SocialBallButton : MonoBehaviour
{
    public MAButton btn;
    public SpriteRenderer playerIcon;
    public GameObject askFriendsText;
    public GameObject reminder;
    public BadgeAnimationController PowerUpImage;
    public FakeBallAnimation FakeBall;
    
    private SocialRequest ballRequest;
    private static bool isDisplayed;
    public static Action onSuccess;
    public static Action onDisplay;
    private static bool displayedPopup;
    public static Action onClick;
    public static Action onFail;

    private enum ButtonState
    {
        AskFriends,
        HasBall,
        NoConnection,
        NoFacebook
    }

    private ButtonState currentState;

    void Awake()
    {
        // Starts in AskFriends and records "none" for extra_ball_friend. This becomes "yes" only
        // when a friend's ball is used.
        currentState = ButtonState.AskFriends;
        Singleton<GameManager>.Instance.SetGameEndValue("extra_ball_friend", "none");
    }

    void OnEnable()
    {
        // Subscription follows the enabled state, so a disabled button never receives clicks.
        btn.OnClicked += HandleOnClicked;
    }

    void OnDisable()
    {
        btn.OnClicked -= HandleOnClicked;
    }

    public static void ShowSocialBall()
    {
        onDisplay();
    }

    private static string screenId = "FacebookRequests";

    void endPause()
    {
        if (onFail != null) onFail();
        Singleton<GameManager>.Instance.SetGamePaused(false);
    }

    /// <summary>
    /// This overload matches the popup's bool callback and ignores the value.
    /// </summary>
    void endPause(bool result)
    {
        if (onFail != null) onFail();
        Singleton<GameManager>.Instance.SetGamePaused(false);
    }

    void HandleOnClicked(GameObject sender)
    {
        // Removing the handler first makes the button act on one click only. RegisterButton or
        // re-enabling the object resubscribes it.
        btn.OnClicked -= HandleOnClicked;
        if (onClick != null)
        {
            onClick();
        }

        if (currentState == ButtonState.AskFriends)
        {
            Singleton<GameManager>.Instance.SetGamePaused(true);
            FacebookRequestsController.ShowPop(InboxPopup.MessageWindowType.RequestBalls, Application.loadedLevelName, endPause);
        }
        else if (currentState == ButtonState.HasBall)
        {
            onSuccess();
            
            // The animation runs from the button to the power-up badge and is told to grant the
            // ball.
            FakeBallAnimation ballAnim = Instantiate(FakeBall) as FakeBallAnimation;
            ballAnim.StartPosition = transform.position;
            ballAnim.EndPosition = PowerUpImage.transform.position;
            ballAnim.PowerUpImage = PowerUpImage;
            ballAnim.FreeBallText = "FREE BALL";
            ballAnim.shouldGiveBall = true;

            // The request is removed both from the user data and through the requests manager, by
            // the same Id.
            Singleton<UserData>.Instance.EraseRequest(ballRequest.Id);
            Singleton<SocialRequestsManager>.Instance.DeleteRequest(ballRequest.Id);
            Singleton<GameManager>.Instance.SetGameEndValue("extra_ball_friend", "yes");
        }
        else if (currentState == ButtonState.NoConnection)
        {
            Singleton<GameManager>.Instance.SetGamePaused(true);
            NativeNotification.ShowNetworkNotReachable(endPause);
        }
        else if (currentState == ButtonState.NoFacebook)
        {            
            Singleton<GameManager>.Instance.SetGamePaused(true);
            // The multicast delegate runs in the order added. SetupDisplayedMode refreshes the
            // state first, then endPause resumes the game.
            Action restart = SetupDisplayedMode;
            restart += endPause;
            FacebookLoginController.ShowCheckVersion(screenId, restart);
        }
    }

    public void SetupDisplayedMode()
    {
        askFriendsText.SetActive(true);
        playerIcon.gameObject.SetActive(false);

        // Checks run in order: network, then login, then requests. An early return leaves the
        // ask-friends text shown and the icon hidden.
        if (!AppHelper.IsNetworkReachable)
        {
            currentState = ButtonState.NoConnection;
            return;
        }
        if (!SocialManager.IsLoggedInVisual)
        {
            currentState = ButtonState.NoFacebook;
            return;
        }

        List<SocialRequest> ballRequests = Singleton<SocialRequestsManager>.Instance.Requests
            .Where(req => req.SentObject == SocialRequestsManager.RequestObject.Ball).ToList();

        // With no ball request it returns and leaves currentState as it was.
        if (ballRequests.Count < 1)
            return;

        // Only the first matching request is used. Its sender's picture arrives later through
        // SetFriendIcon.
        ballRequests[0].Sender.GetProfilePicture(SetFriendIcon, null, 65, 60);
        ballRequest = ballRequests[0];
        currentState = ButtonState.HasBall;
        askFriendsText.SetActive(false);
        playerIcon.gameObject.SetActive(true);
    }

    void SetFriendIcon(Sprite icon, object data)
    {
        playerIcon.sprite = icon;
    }

    public void UnRegisterButton()
    {
        // Acts only while the object is active, matching the subscription OnEnable and OnDisable
        // maintain.
        if (gameObject.activeSelf)
            btn.OnClicked -= HandleOnClicked;
    }

    public void RegisterButton()
    {
        if (gameObject.activeSelf)
            btn.OnClicked += HandleOnClicked;
    }
}
