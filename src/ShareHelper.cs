/*
 * Posts Facebook feed stories through a network-reachability gate and reports the outcome to
 * resultHandler, true only for a result SocialRequest.IsPossitiveResult accepts. ShareScore posts
 * through FB.Feed and, on success, also tracks the share, adds gems and shows a notification.
 * Share posts through FBMoon.Feed and only logs and reports. Both send each non-null Facebook
 * result to analytics. When the reachability helper runs its second action, the handler receives
 * false and no post is made.
 */
using UnityEngine;

public class ShareHelper
{
    public ShareHelper()
    {
    }

    public void ShareScore(string link, string linkName, string linkCaption, string linkDescription, string pictureUrl, int score, int gemsReward, System.Action<bool> resultHandler)
    {
        AppHelper.ExecuteWhenNetworkReachable(
            () =>
            {
                // The unnamed feed fields are filled with empty strings and a null value. The
                // lambda runs when Facebook returns a result.
                FB.Feed(string.Empty, link, linkName, linkCaption, linkDescription, pictureUrl, string.Empty, string.Empty, string.Empty, string.Empty, null, result =>
                {
                    ReportFBResult(result);
                    if (SocialRequest.IsPossitiveResult(result))
                    {
                        Singleton<AnalyticsManager>.Instance.Track("share_score_success");
                        // Gems are granted before the notification and before resultHandler(true).
                        Singleton<UserData>.Instance.IncrementGems(gemsReward, false);
                        // Picks singular or plural. A reward of 1 shows "You received 1 Gem", and
                        // a reward of 5 shows "You received 5 Gems".
                        NativeNotification.Show("Congratulations", string.Format("You received {0} {1}", 
                            gemsReward, gemsReward == 1 ? "Gem" : "Gems"));
                        resultHandler(true);
                    }
                    else
                    {
                        resultHandler(false);
                    }
                });
            },
            () =>
            {
                resultHandler(false);
            }
        );
    }

    public void Share(string link, string linkName, string linkCaption, string linkDescription, string pictureUrl, System.Action<bool> resultHandler)
    {
        AppHelper.ExecuteWhenNetworkReachable(
            () =>
            {
                FBMoon.Feed(string.Empty, link, linkName, linkCaption, linkDescription, pictureUrl, string.Empty, string.Empty, string.Empty, string.Empty, null, result =>
                {
                    ReportFBResult(result);

                    Debug.Log("FB Result: " + result.Text + ", Error:  " + result.Error);
                    if (SocialRequest.IsPossitiveResult(result))
                    {
                        resultHandler(true);
                    }
                    else
                    {
                        resultHandler(false);
                    }
                });
            },
            () =>
            {
                resultHandler(false);
            }
        );
    }

    /// <summary>
    /// Skips null results. Otherwise it tracks both the text and the error strings under
    /// "share_fb_result".
    /// </summary>
    private void ReportFBResult(FBResult result)
    {
        if (result != null)
        {
            var trackingValues = new System.Collections.Generic.Dictionary<string, string>();
            trackingValues["text"] = result.Text;
            trackingValues["error"] = result.Error;
            Singleton<AnalyticsManager>.Instance.Track("share_fb_result", trackingValues);
        }
    }
}
