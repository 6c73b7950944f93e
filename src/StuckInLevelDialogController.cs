/*
 * Offers a tip video to a player stuck on a level. Show checks its parameters, stores them in
 * static fields and loads the dialog scene additively, and the loaded instance takes its title
 * from the stored level. Start pushes the dialog onto UIManager's stack, while Close pops it and
 * destroys the root. The close button, the back button and watching the tip all close the dialog,
 * and OnDestroy then runs the completion callback.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class StuckInLevelDialogController : MonoBehaviour
{
    private const string ScreenID = "StuckInLevelDialog";
    public GameObject RootElement;
    [SerializeField]
    private tk2dTextMesh Title;


    /// <summary>
    /// Without both keys nothing is shown and onComplete runs at once, so the caller still
    /// continues.
    /// </summary>
    public static void Show(Dictionary<string, object> parameters, Action onComplete) {
        if (parameters.ContainsKey("videoUrl") && parameters.ContainsKey("level")) {
            videoUrl = parameters["videoUrl"].ToString();
            level = parameters["level"].ToString();
            StuckInLevelDialogController.onComplete = onComplete;
            Application.LoadLevelAdditive(ScreenID);
        } else {
            MALog.ReportError("Parameters for 'Stuck in level' dialog should include videoUrl and level parameters", null, LogType.Exception);
            if (onComplete != null) {
                onComplete();
            }
        }
    }

    private static string videoUrl;
    private static string level;

    public MAButton WatchTipButton;
    public MAButton CloseButton;

    private static Action onComplete;

    void Awake()
    {
        // Relies on Show having stored level before the scene was loaded.
        Title.SetTextRecursive(string.Format("Stuck in level {0} ?", level));
    }

    // Use this for initialization
    void Start()
    {
        UIManager.PushScreen(ScreenID, false);
    }

    void OnEnable()
    {
        WatchTipButton.OnClicked += OnWatchTipButtonClicked;
        CloseButton.OnClicked += HandleOnCloseClicked;
        // A back press closes the dialog while it is enabled.
        AppHelper.OnBackPressed += Close;
    }

    void OnDisable()
    {
        WatchTipButton.OnClicked -= OnWatchTipButtonClicked;
        CloseButton.OnClicked -= HandleOnCloseClicked;
        AppHelper.OnBackPressed -= Close;
    }

    private void HandleOnCloseClicked(GameObject sender)
    {
        Close();
    }

    private void OnWatchTipButtonClicked(GameObject sender)
    {
        Dictionary<string, string> parametersList = new Dictionary<string, string>();
        parametersList["videoUrl"] = videoUrl;
        Singleton<AnalyticsManager>.Instance.Track("watch_tip_clicked", parametersList);
        Application.OpenURL(videoUrl);
        Close();
    }

    void OnDestroy()
    {
        // The statics are cleared before the callback, so a Show called from inside it keeps its
        // new values.
        Action cachedOnComplete = onComplete;
        onComplete = null;
        videoUrl = null;
        level = null;

        if (cachedOnComplete != null)
        {
            cachedOnComplete();
        }
    }

    private void Close()
    {
        // Pops the screen pushed in Start before the root goes away.
        UIManager.PopScreen();
        RootElement.SetActive(false);
        Destroy(RootElement);
    }
}
