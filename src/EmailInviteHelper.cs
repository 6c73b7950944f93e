/*
 * Opens the device's mail composer with a prefilled invitation by building a mailto: URL with no
 * recipient. The subject, message and link come from settings, with built-in text used when a key
 * is absent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class EmailInviteHelper
{
    private const string EMAIL_URL_FORMAT = "mailto:?subject={0}&body={1}";
    private const string DefaultUrl = "http://www.replacethis.com";

    public static void InviteByEmail(string source)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>
           {
               { "source", source }
           };

        // build the body of the email requester
        string emailSubject = SettingsData.GetDefault("invite_title_email", "Come play Wonderball Heroes");
        string emailUrl = SettingsData.GetDefault("invite_url_email", DefaultUrl);
        // The body is the invite message, one space, then the link, e.g. "Click here to play: "
        // followed by the invite URL.
        string emailBody = String.Format("{0} {1}", SettingsData.GetDefault("invite_message_email", "Click here to play:"), emailUrl);

        // Escaping keeps spaces, '&' and '?' in the texts from breaking the mailto query, e.g.
        // "Come play" becomes "Come%20play".
        string emailSubjectEscaped = Uri.EscapeDataString(emailSubject);
        string emailBodyEscaped = Uri.EscapeDataString(emailBody);

        // The escaped subject and body fill the two placeholders of EMAIL_URL_FORMAT.
        string urlMailer = String.Format(EMAIL_URL_FORMAT, emailSubjectEscaped, emailBodyEscaped);
        Application.OpenURL(urlMailer);
    }
}
