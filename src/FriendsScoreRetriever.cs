/*
 * Requests friends' score data through the client singleton's GetFriendsData when this component
 * starts. A static timestamp limits the request to once per 10 minutes across all instances. The
 * timestamp advances even when not logged in, so a logged-out start still delays the next request.
 */
using UnityEngine;

using System;

public class FriendsScoreRetriever : MonoBehaviour
{
    static DateTime lastUpdateTime = new DateTime(0);

    private void Start ()
    {
        if (DateTime.Now - lastUpdateTime >= TimeSpan.FromMinutes(10))
        {
            lastUpdateTime = DateTime.Now;
            RetrieveFriendScores ();
        }
    }

    private void RetrieveFriendScores()
    {
        if (SocialManager.IsLoggedIn)
        {
            Debug.Log("Retrieving friends scores.");
            Singleton<PengiClient>.Instance.GetFriendsData(throwErrors: false);
        }
    }
}
