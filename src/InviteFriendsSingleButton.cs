/*
 * Opens the invite-friends flow from a button: a click records an analytics event named after the
 * screen source and queues the invite screen through ActionManager, which supplies the completion
 * callback.
 */
using UnityEngine;

public class InviteFriendsSingleButton : MonoBehaviour
{
    public MAButton InviteFriendsButton;
    public string ScreenSource;

    private void OnEnable()
    {
        InviteFriendsButton.OnClicked += HandleOnInviteFriendsClicked;
    }

    private void OnDisable()
    {
        InviteFriendsButton.OnClicked -= HandleOnInviteFriendsClicked;
    }

    private void HandleOnInviteFriendsClicked(GameObject gameObject)
    {
        // An empty ScreenSource falls back to "leaderboard".
        string source = "leaderboard";
        if (!string.IsNullOrEmpty(ScreenSource))
        {
            source = ScreenSource;
        }
        // E.g. source "shop" tracks "shop_invite_friends_clicked".
        Singleton<AnalyticsManager>.Instance.Track(source + "_invite_friends_clicked");

        Singleton<ActionManager>.Instance.HandleActionSynced(ShowInvite);
    }

    private void ShowInvite(System.Action onComplete)
    {
        // The invite behaviour comes from the invite_leaderboard_behavior setting, null when it is
        // unset, and onComplete is passed through so ActionManager learns when the screen
        // finishes.
        InviteFriendsController.ShowControllerByBehaviour(string.IsNullOrEmpty(ScreenSource) ? "leaderboard" : ScreenSource,
            SettingsData.GetDefault("invite_leaderboard_behavior", null), onComplete);
    }
}
