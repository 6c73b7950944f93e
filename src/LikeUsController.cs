/*
 * Shows a popup asking the player to like the game's page and calls a completion callback when the
 * popup is destroyed. Show tracks the source, stores the callback statically and loads the scene.
 * Liking records the click in user data, closes the popup and opens the page, while the close
 * button only closes it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LikeUsController : MonoBehaviour
{
    private const string FB_PAGE_URL = "https://www.facebook.com/example-game-page";
    private const string ScreenID = "LikeUs";
    private static Action onComplete;

    public GameObject RootElement;
    public MAButton LikeUsButton;
    public MAButton CloseButton;


    private void OnDestroy()
    {
        // The callback is cleared before it runs, so it fires at most once, and it can call Show
        // again to store a new callback without that one being cleared.
        var callback = LikeUsController.onComplete;
        LikeUsController.onComplete = null;

        if (callback != null)
        {
            callback();
        }
    }

    private void OnEnable()
    {
        LikeUsButton.OnClicked += HandleOnLikeUsClicked;
        CloseButton.OnClicked += HandleOnClicked;
    }

    private void OnDisable()
    {
        LikeUsButton.OnClicked -= HandleOnLikeUsClicked;
        CloseButton.OnClicked -= HandleOnClicked;
    }

    private void Start()
    {
        UIManager.PushScreen(ScreenID, false);
    }


    private void HandleOnLikeUsClicked(GameObject gameObject)
    {
        Singleton<AnalyticsManager>.Instance.Track("like_us_clicked");
        UserData.SetValue("like_us_clicked", 1, true);

        Close();
        Application.OpenURL(FB_PAGE_URL);
    }

    private void HandleOnClicked(GameObject gameObject)
    {
        Close();
    }

    private void Close()
    {
        UIManager.PopScreen();
        RootElement.SetActive(false);
        Destroy(RootElement);
    }

    public static void Show(string source, Action onComplete)
    {
        var properties = new Dictionary<string, string>();
        properties.Add("source", source);
        Singleton<AnalyticsManager>.Instance.Track("like_us", properties);

        LikeUsController.onComplete = onComplete;
        Application.LoadLevelAdditive(ScreenID);
    }
}
