/*
 * Wires the map's social bar buttons. Sending lives and opening the Facebook inbox need a login
 * first through WithFacebook, inviting friends runs through ActionManager, and the Google Play
 * button opens its dialog.
 */
using UnityEngine;

public class SocialBarController : MonoBehaviour
{

    public MAButton SendLives;

    public MAButton InviteFriends;

    public MAButton GooglePlayServices;

    public MAButton FacebookInbox;

    /// <summary>
    /// Passed as the source for the popups and for login.
    /// </summary>
    private const string ScreenSource = "map";

    private void OnEnable()
    {
        SendLives.OnClicked += HandleSendLivesClicked;
        InviteFriends.OnClicked += HandleInviteFriendsClicked;
        GooglePlayServices.OnClicked += HandleGooglePlayServicesClicked;
        FacebookInbox.OnClicked += HandleFacebookInboxClicked;
    }

    private void OnDisable()
    {
        SendLives.OnClicked -= HandleSendLivesClicked;
        InviteFriends.OnClicked -= HandleInviteFriendsClicked;
        GooglePlayServices.OnClicked -= HandleGooglePlayServicesClicked;
        FacebookInbox.OnClicked -= HandleFacebookInboxClicked;
    }

    private void HandleSendLivesClicked(GameObject sender)
    {
        WithFacebook(() => FacebookRequestsController.ShowPop(InboxPopup.MessageWindowType.SendLives, ScreenSource));
    }

    private void HandleInviteFriendsClicked(GameObject sender)
    {
        // ActionManager supplies onComplete, which is passed on so the invite flow can report that
        // it has finished.
        Singleton<ActionManager>.Instance.HandleActionSynced(onComplete =>
            InviteFriendsController.ShowControllerByBehaviour(ScreenSource, null, onComplete));
    }

    private void HandleGooglePlayServicesClicked(GameObject sender)
    {
        GooglePlayDialogController.Show();
    }

    private void HandleFacebookInboxClicked(GameObject sender)
    {
        // The inbox popup opens after the fetch, whether or not the fetch succeeded.
        WithFacebook(() => Singleton<SocialRequestsManager>.Instance.FetchPendingRequests(isSuccess =>
            FacebookRequestsController.ShowPop(InboxPopup.MessageWindowType.Inbox, ScreenSource)));
    }

    private void WithFacebook(System.Action action)
    {
        // If the user is logged in, the action runs now. Otherwise login comes first, and the
        // action runs only on success.
        if (SocialManager.IsLoggedInVisual)
        {
            action();
            return;
        }

        Singleton<SocialManager>.Instance.Login(ScreenSource, (isSuccess, onComplete) =>
        {
            if (onComplete != null)
            {
                // The login's follow-up runs before the action.
                onComplete();
            }
            if (isSuccess)
            {
                action();
            }
        });
    }
}
