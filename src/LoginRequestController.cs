/*
 * Asks the player to log in with Facebook for a gem reward. ShowPop logs an analytics event, reads
 * the reward from settings and stores the callback in static fields, then loads the screen's scene
 * additively. The loaded controller copies the callback in Awake and shows the reward in Start. A
 * successful login, the close button and back all pop the screen, destroy it and then run the
 * callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoginRequestController : MonoBehaviour
{
    const string ScreenID = "LoginRequest";

    static int gemRewardAmount;
    static Action onComplete;
    Action onCompleteAction;

    public GameObject ScreenHolder;

    public MAButton LoginButton;
    public MAButton CloseButton;
    public tk2dTextMesh RewardTextMesh;

    void Awake()
    {
        // Awake copies the callback before any later ShowPop can overwrite the static field.
        onCompleteAction = onComplete;
    }

    void OnEnable()
    {
        AppHelper.OnBackPressed += HandleOnBackPressed;
        LoginButton.OnClicked += HandleOnLoginClicked;
        CloseButton.OnClicked += HandleOnCloseClicked;

        SocialManager.OnFacebookLogin += HandleOnFacebookLogin;
    }

    private void Start()
    {
        UIManager.PushScreen(ScreenID, false);
        // Commit applies the changed text to the tk2d mesh.
        RewardTextMesh.text = string.Format("Get {0} free gems", gemRewardAmount);
        RewardTextMesh.Commit();
    }

    void OnDisable()
    {
        AppHelper.OnBackPressed -= HandleOnBackPressed;
        LoginButton.OnClicked -= HandleOnLoginClicked;
        CloseButton.OnClicked -= HandleOnCloseClicked;

        SocialManager.OnFacebookLogin -= HandleOnFacebookLogin;
    }

    void HandleOnFacebookLogin(bool isSuccess)
    {
        // A failed login leaves the screen open, so the player can retry or close it.
        if (isSuccess)
        {
            HandleOnCloseClicked(null);
        }
    }

    void HandleOnBackPressed()
    {
        HandleOnCloseClicked(null);
    }

    void HandleOnLoginClicked(GameObject gameObject)
    {
        SocialManager.Instance.Login("login_request");
    }

    void HandleOnCloseClicked(GameObject gameObject)
    {
        UIManager.PopScreen();
        ScreenHolder.SetActive(false);
        Destroy(ScreenHolder);
    
        if (onCompleteAction != null)
        {
            onCompleteAction();
        }
    }

    public static void ShowPop(Action onComplete)
    {
        // This runs before the scene loads, so "source" records whichever screen was on top when
        // the popup was requested.
        var additionalTrackingParams = new Dictionary<string, string>() 
                                    { 
                                    { "level_num", GameManager.Instance.CurrentLevel.ToString() }, 
                                    { "source", UIManager.TopScreen }
                                    };

        AnalyticsManager.Instance.Track("login_request_screen", additionalTrackingParams);

        gemRewardAmount = SettingsData.GetDefaultInt("fb_login_gems_reward", 5);
        LoginRequestController.onComplete = onComplete;

        Application.LoadLevelAdditive(ScreenID);
    }
}
