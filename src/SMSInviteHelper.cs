/*
 * Sends an SMS invite on Android. The message is the configured text, a space, then the configured
 * URL. An "invite_sms" event is tracked with the source, and the message is then handed to
 * inviteBySms on Unity's current activity.
 */
using System.Collections.Generic;
using UnityEngine;


public static class SMSInviteHelper
{
    #region Fields

    private const string DefaultUrl = "http://www.replacethis.com";

    #endregion

	#region Methods

	public static void InviteBySMS(string source)
	{
	    Dictionary<string, string> trackingDictionary = new Dictionary<string, string>();
        trackingDictionary.Add("source", source);
        string inviteUrl = SettingsData.GetDefault("invite_url_sms", DefaultUrl);
        string inviteMessage = string.Format("{0} {1}",
            SettingsData.GetDefault("invite_message_sms", "Come play Wonderball Heroes with me:"), inviteUrl);

        Singleton<AnalyticsManager>.Instance.Track("invite_sms", trackingDictionary);
        // The using block disposes the AndroidJavaClass wrapper once the call returns.
        using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            activity.Call("inviteBySms", inviteMessage);
        }
	}

	#endregion
}
