using System;
using UnityEngine;

public class FacebookLoginController : MonoBehaviour
{
    public static void ShowCheckVersion(string source, Action onComplete)
    {
        if (SocialManager.IsLoggedInVisual)
        {
            if (onComplete != null)
            {
                onComplete();
            }
            return;
        }

        Singleton<SocialManager>.Instance.Login(source, (isSuccess, onLoginDone) =>
        {
            if (onComplete != null)
            {
                onComplete();
            }
            if (onLoginDone != null)
            {
                onLoginDone();
            }
        });
    }
}
