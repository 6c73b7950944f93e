/*
 * Sends a Facebook invite through calls on an Android activity object, or shows the in-app
 * friend-requests popup when messaging is unavailable. InviteByFacebook resets the static tracking
 * dictionary to hold only the source and reads the invite texts from settings. It then asks
 * CanSendFacebookMessage, which checks a settings switch before asking the activity. With rewards
 * enabled it requests an invite URL from PengiClient, and OnInviteUrlReady later tracks and sends
 * using the same static dictionary. Otherwise it tracks and sends at once.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class FacebookInviteHelper
{
    #region Fields

    /// <summary>
    /// Fallback link used whenever the invite_url_facebook setting is absent.
    /// </summary>
    private const string DefaultUrl = "http://www.replacethis.com";
    /// <summary>
    /// Static and shared between InviteByFacebook and the OnInviteUrlReady callback, so the
    /// callback tracks whatever source the latest invite stored.
    /// </summary>
    private static Dictionary<string, string> trackingDictionary;

    #endregion

    #region Methods

    static bool canSendFacebookMessageAndroid(string name, string caption, string description, string link)
    {
        // Passes the four strings positionally to the activity's canSendFacebookMessage and
        // converts its result to a bool.
        return AndroidUtil.Activity.Call<bool>("canSendFacebookMessage", new object[]{ name, caption, description, link });

    }

    static void sendFacebookMessageAndroid(string name, string caption, string description, string link)
    {
        AndroidUtil.Activity.Call("sendFacebookMessage", new object[]{ name, caption, description, link });
    }

    public static void InviteByFacebook(Action onComplete)
    {
        // Uses an empty string as the tracked source.
        InviteByFacebook(string.Empty, onComplete);
    }

    public static void InviteByFacebook(string source, Action onComplete)
    {
        // The dictionary is created once and then cleared on each call. Dictionary.Add throws on a
        // duplicate key, so without Clear a second "source" entry would fail.
        if (trackingDictionary == null)
        {
            trackingDictionary = new Dictionary<string, string>();
        }
        else
        {
            trackingDictionary.Clear();
        }

        trackingDictionary.Add("source", source);
        var inviteUrl = SettingsData.GetDefault("invite_url_facebook", DefaultUrl);
        var inviteTitle = SettingsData.GetDefault("invite_title_facebook", "Come play Wonderball Heroes");
        var inviteMessage = SettingsData.GetDefault("invite_message_facebook", "Click here to play:");
        var inviteDescription = SettingsData.GetDefault("invite_description_facebook", "Click here to play:");
        // The arguments go in the order message, title, description, url, so the message fills the
        // name slot and the title fills the caption slot.
        var canSendFacebookMessage =
            FacebookInviteHelper.CanSendFacebookMessage(inviteMessage, inviteTitle, inviteDescription, inviteUrl);
        if (canSendFacebookMessage)
        {
            // Only an exact setting value of 1 enables the reward path; a missing setting reads as
            // 0. The gem count defaults to 8 when unset.
            if (SettingsData.GetDefaultInt("invite_gives_reward", 0) == 1)
            {
                Singleton<PengiClient>.Instance.GetInviteUrl(UserData.DeviceID, SettingsData.GetDefaultInt("gems_for_invite", 8),
                    OnInviteUrlReady);
            }
            else
            {
                Singleton<AnalyticsManager>.Instance.Track("invite_facebook", trackingDictionary);
                FacebookInviteHelper.SendFacebookMessage(inviteMessage, inviteTitle, inviteDescription, inviteUrl);
            }
        }
        else
        {
            // onComplete is passed on only from this branch.
            FacebookRequestsController.ShowPop(InboxPopup.MessageWindowType.InviteFriends, source, onComplete);
        }
    }

    private static void OnInviteUrlReady(bool success, string json)
    {
        // Re-reads the texts because the callback receives only success and json.
        var inviteUrl = SettingsData.GetDefault("invite_url_facebook", DefaultUrl);
        var inviteTitle = SettingsData.GetDefault("invite_title_facebook", "Come play Wonderball Heroes");
        var inviteMessage = SettingsData.GetDefault("invite_message_facebook", "Click here to play:");
        var inviteDescription = SettingsData.GetDefault("invite_description_facebook", "Click here to play:");
        if (success)
        {
            var result = JObject.Parse(json);
            var data = result["data"]["data"];
            if (data != null)
            {
                inviteUrl = data.ToString();
            }
        }
        else
        {
            // On failure the error is logged with the current stack trace, and the invite is still
            // sent with the configured URL.
            MALog.ReportError("Failed to receive shortened invite URL", UnityEngine.StackTraceUtility.ExtractStackTrace(), LogType.Exception);
            inviteUrl = SettingsData.GetDefault("invite_url_facebook", DefaultUrl);
        }

        Singleton<AnalyticsManager>.Instance.Track("invite_facebook", trackingDictionary);
        FacebookInviteHelper.SendFacebookMessage(inviteMessage, inviteTitle, inviteDescription, inviteUrl);
    }

    static bool CanSendFacebookMessage(string name, string caption, string description, string link)
    {
        // The switch defaults to true, so an absent setting leaves the decision to the Android
        // side.
        if (!SettingsData.GetDefaultBool("can_use_messanger", true))
        {
            return false;
        }

        return FacebookInviteHelper.canSendFacebookMessageAndroid(name, caption, description, link);
    }

    static void SendFacebookMessage(string inviteMessage, string inviteTitle,
                                          string inviteDescription, string inviteUrl)
    {
        FacebookInviteHelper.sendFacebookMessageAndroid(inviteMessage, inviteTitle, inviteDescription, inviteUrl);
    }

    #endregion
}
