/*
 * Shows a share dialog whose texts and share content come from a parameter dictionary set by the
 * static Show call, then grants gems after a successful share. Show stores the dictionary and a
 * completion callback in static fields before instantiating the prefab, and Start on the new
 * instance reads them, so a later Show overwrites both. When the user does not appear logged in, a
 * share click goes through a social login first, then DoShare, whose result arrives in OnResult.
 * The completion callback, plus any callback handed back by login, runs when this component is
 * destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CleanerDialogController : MonoBehaviour
{
	public GameObject DialogRoot;
    public MAButton CloseButton;
    public MAButton ShareButton;
    public tk2dTextMesh DialogTitle;
    public tk2dTextMesh DialogLine1;
    public tk2dTextMesh DialogLine2;

    private static string dialogTitle;
    private static string dialogText;
    /// <summary>
    /// Every instance shares this field. Start, DoShare and OnResult all index it, so a missing key
    /// throws when that line is reached.
    /// </summary>
    private static Dictionary<string, object> shareParameters;
    private ShareHelper shareHelper;
    private static Action completionHandler;

    void Start()
    {
        shareHelper = new ShareHelper();
        DialogTitle.text = shareParameters["dialogTitle"].ToString();
        DialogLine1.text = shareParameters["dialogLine1"].ToString();
        DialogLine2.text = String.Format(shareParameters["dialogLine2"].ToString(), GetGemAmountToDisplay().ToString());
    }

    /// <summary>
    /// Adds the login bonus to the share reward while the user has not yet received it. For
    /// example, gemsReward "10" with no stored flag and the setting at its default gives 10 + 5 =
    /// 15. OnResult grants only gemsReward.
    /// </summary>
    private int GetGemAmountToDisplay()
    {
        int amount = int.Parse(shareParameters["gemsReward"].ToString());
        if (!UserData.GetValueBool("ReceivedGemsForLoggingIn", false))
        {
            amount += SettingsData.GetDefaultInt("fb_login_gems_reward", 5);
        }
        return amount;
    }

    void OnEnable()
    {
        CloseButton.OnClicked += HandleOnCloseClicked;
        ShareButton.OnClicked += HandleOnShareClicked;
    }

    void OnDisable()
    {
        CloseButton.OnClicked -= HandleOnCloseClicked;
        ShareButton.OnClicked -= HandleOnShareClicked;
    }

    void OnDestroy()
    {
        // The handler is taken and cleared before it runs, so it fires at most once, and a Show
        // called from inside it keeps its new callback.
        Action completeAction = completionHandler;
        completionHandler = null;
        if (completeAction != null)
        {
            completeAction();
        }
    }

    private void HandleOnCloseClicked(GameObject gameObject)
    {
        Close();
    }

    void Close()
    {
		Destroy(DialogRoot);
    }

    public static void Show(Dictionary<string, object> parameters, Action onComplete)
    {
        shareParameters = parameters;
        completionHandler = onComplete;
        Instantiate(Resources.Load<GameObject>("Dialogs/Social/ShareTheCleaner"));
    }

    private void HandleOnShareClicked(GameObject gameObject)
    {
        Singleton<AnalyticsManager>.Instance.Track("cleaner_share_clicked");
        if (!SocialManager.IsLoggedInVisual)
        {
            // The share starts only from HandleLoginCompletion, and returning here keeps it from
            // running while logged out.
            Singleton<SocialManager>.Instance.Login(
                "ShareTheCleaner",
                HandleLoginCompletion);
            return;
        }

        DoShare();
    }

    private void HandleLoginCompletion(bool isSuccess, Action onComplete)
    {
        if (onComplete != null)
        {
            // The login's follow-up is chained rather than called, so it runs when the dialog is
            // destroyed.
            completionHandler += onComplete;
        }
        if (isSuccess)
        {
            DoShare();
        }
    }

    private void DoShare()
    {
        // Stays disabled until OnResult, so a second click cannot start another share meanwhile.
        ShareButton.Enabled = false;
        FB.DialogMode = NativeDialogModes.eModes.WEBVIEW_DIALOG_MODE;
        // "linkName" is a format string whose {0} receives the "level" value.
        shareHelper.Share(
            shareParameters["link"].ToString(),
            String.Format(shareParameters["linkName"].ToString(), shareParameters["level"].ToString()),
            shareParameters["linkCaption"].ToString(),
            shareParameters["linkDescription"].ToString(),
            shareParameters["pictureUrl"].ToString(),
            OnResult);
    }

    private void OnResult(bool success)
    {
        // Restores the dialog mode switched in DoShare, whatever the outcome.
        FB.DialogMode = NativeDialogModes.eModes.FAST_APP_SWITCH_SHARE_DIALOG;
        if (success)
        {
            Singleton<AnalyticsManager>.Instance.Track("cleaner_share_success");
            int gemsReward = int.Parse(shareParameters["gemsReward"].ToString());
            Singleton<UserData>.Instance.IncrementGems(gemsReward ,false);
            // Uses the singular for exactly one gem.
            NativeNotification.Show("Congratulations", string.Format("You received {0} {1}", gemsReward, gemsReward == 1 ? "Gem" : "Gems"));
            Close();
        }
        else
        {
            // A failed share leaves the dialog open for another try.
            ShareButton.Enabled = true;
        }
    }
}
