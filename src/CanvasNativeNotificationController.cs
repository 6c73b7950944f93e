/*
 * Shows a modal notification dialog with either a Yes/No pair or a single button and reports the
 * choice through a DialogResult callback. Show and ShowOneButton store the texts and callback in
 * statics and instantiate the dialog prefab from Resources; Start copies the texts into the
 * meshes. If this dialog is already the top screen, the request is queued instead. Each dialog's
 * OnDestroy replays one queued request, so dialogs appear one after another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CanvasNativeNotificationController : MonoBehaviour
{
    private const string ScreenID = "CanvasNativeNotification";

    public GameObject ScreenHolder;
    public MAButton CloseButton;
    public MAButton CloseButton2;
    public MAButton ConfirmButton;

    public GameObject ConfirmGroup;
    public GameObject NoConfirmGroup;

    public tk2dTextMesh TitleText;
    public tk2dTextMesh MessageText;
    public tk2dTextMesh YesText;
    public tk2dTextMesh NoText;
    public tk2dTextMesh YesText2;

    /// <summary>
    /// These statics hold data for only one dialog, which is why a request made while one is
    /// showing is queued rather than overwriting them.
    /// </summary>
    static string NotificationTitle;
    static string NotificationMessage;
    static string NotificationYes;
    static string NotificationNo;
    static bool OneButton = false;
    static NativeNotification.DialogResult _completeClbk;

    static Queue<System.Action> pendingNotifications = new Queue<System.Action>();

    private void Awake()
    {
        // Pushing in Awake makes UIManager.TopScreen equal ScreenID while this dialog is up, and
        // Show checks exactly that to decide whether to queue.
        UIManager.PushScreen(ScreenID);
    }

    void OnEnable()
    {
        AppHelper.OnBackPressed += HandleOnBackPressed;
        CloseButton.OnClicked += HandleOnCloseClicked;
        CloseButton2.OnClicked += HandleOnCloseClicked;
        ConfirmButton.OnClicked += HandleOnConfirmClicked;
    }

    void OnDisable()
    {
        AppHelper.OnBackPressed -= HandleOnBackPressed;
        CloseButton.OnClicked -= HandleOnCloseClicked;
        CloseButton2.OnClicked -= HandleOnCloseClicked;
        ConfirmButton.OnClicked -= HandleOnConfirmClicked;
    }

    void Start()
    {
        // Show sets OneButton to false, which displays ConfirmGroup; ShowOneButton sets it to
        // true, which displays NoConfirmGroup.
        if (!OneButton)
        {
            ConfirmGroup.SetActive(true);
            NoConfirmGroup.SetActive(false);
        }
        else
        {
            ConfirmGroup.SetActive(false);
            NoConfirmGroup.SetActive(true);
        }

        TitleText.text = string.Empty + NotificationTitle;
        MessageText.text = string.Empty + NotificationMessage;

        YesText.text = string.Empty + NotificationYes;
        NoText.text = string.Empty + NotificationNo;

        YesText2.text = string.Empty + NotificationYes;
    }

    /// <summary>
    /// Confirm reports true to the callback; both close buttons and the back key report false.
    /// </summary>
    void HandleOnConfirmClicked(GameObject gameObject)
    {
        if (_completeClbk != null)
            _completeClbk(true);

        Close();
    }

    void HandleOnBackPressed()
    {
        HandleOnCloseClicked(null);
    }

    void HandleOnCloseClicked(GameObject gameObject)
    {
        if (_completeClbk != null)
            _completeClbk(false);

        Close();
    }

    void Close()
    {
        // Cleared before closing, so the callback runs at most once for this dialog.
        _completeClbk = null;

        UIManager.PopScreen();

        ScreenHolder.SetActive(false);
        Destroy(ScreenHolder);
    }

    private void OnDestroy()
    {
        // Takes one pending request per destroyed dialog. The dequeued action calls Show or
        // ShowOneButton again with its saved arguments, so it is queued again if this dialog is
        // still the top screen.
        if(pendingNotifications.Count > 0)
        {
            System.Action showNext = pendingNotifications.Dequeue();
            showNext.Invoke();
        }
    }

    static public void Show(string title, string message, string yes = "OK", string no = "Cancel", NativeNotification.DialogResult completeClbk = null)
    {
        if (UIManager.TopScreen == ScreenID)
        {
            pendingNotifications.Enqueue(() => Show(title, message, yes, no, completeClbk));
        }
        else
        {
            _completeClbk = completeClbk;

            NotificationTitle = title;
            NotificationMessage = message;
            NotificationYes = yes;
            NotificationNo = no;
            OneButton = false;

            Object.Instantiate(Resources.Load("Dialogs/CanvasNativeNotification"));
        }
    }

    static public void ShowOneButton(string title, string message, string yes = "OK", NativeNotification.DialogResult completeClbk = null)
    {
        if (UIManager.TopScreen == ScreenID)
        {
            pendingNotifications.Enqueue(() => ShowOneButton(title, message, yes, completeClbk));
        }
        else
        {
            _completeClbk = completeClbk;

            NotificationTitle = title;
            NotificationMessage = message;
            NotificationYes = yes;
            OneButton = true;

            Object.Instantiate(Resources.Load("Dialogs/CanvasNativeNotification"));
        }
    }

}
