using System.Collections.Generic;
using UnityEngine;

public static class WhatsappInviteHelper
{
    #region Fields

    private const string WHATSAPP_URL_FORMAT = "whatsapp://send?text={0}";
    private const string DefaultUrl = "http://www.replacethis.com";

    #endregion

    #region Methods

    public static void InviteByWhatsApp(string source)
    {
        Dictionary<string, string> trackingDictionary = new Dictionary<string, string>();
        trackingDictionary.Add("source", source);
        var inviteUrl = SettingsData.GetDefault("invite_url_whatsapp", DefaultUrl);
        string inviteMessage = string.Format(
            "{0} {1}",
            SettingsData.GetDefault("invite_message_whatsapp", "Click here to play:"),
            inviteUrl
        );
        // Uri.EscapeDataString percent-encodes the whole message so it fits in one query value;
        // for example "a b" becomes "a%20b".
        var whatsAppUrl = string.Format(WHATSAPP_URL_FORMAT, System.Uri.EscapeDataString(inviteMessage));
        if (PlatformHelper.CanOpenURL(whatsAppUrl))
        {
            Singleton<AnalyticsManager>.Instance.Track("invite_whatsapp", trackingDictionary);
            // Tracking happens before the URL is handed to the system.
            Application.OpenURL(whatsAppUrl);
        }
        else
        {
            Singleton<AnalyticsManager>.Instance.Track("invite_whatsapp_not_installed", trackingDictionary);
            NativeNotification.Show("Sorry...", "WhatsApp Messenger not installed");
        }
    }

    #endregion
}
