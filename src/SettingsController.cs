/*
 * Drives a settings panel that a button on its own GameObject opens and closes, with toggles for
 * sound effects, music and full screen, plus restart and back-to-menu actions. Opening the panel
 * pauses the game through GameManager, and closing it unpauses. A pause raised while the panel is
 * closed blocks opening through canOpen until the game unpauses. Update keeps the main button
 * enabled only while opening is allowed and, inside a level, only while the level screen is on top
 * of the UI stack. Restart and back to menu leave the level directly when no life has been
 * deducted, and otherwise show a quit confirmation.
 */
using UnityEngine;
using System.Collections;

public class SettingsController : MonoBehaviour {


    /// <summary>
    /// True between an "Open" trigger and the next "Close" trigger.
    /// </summary>
    private bool isOpen;

    public Sprite FxSpriteOn;

    public Sprite FxSpriteOff;

    public Sprite MusicSpriteOn;

    public Sprite MusicSpriteOff;

    public Sprite FullScreenSpriteOn;

    public Sprite FullScreenSpriteOff;

    public MAButton MusicButton;

    public MAButton FxButton;

    public MAButton RestartButton;

    public MAButton BackToMenuButton;

    public MAButton FullScreenButton;

    public SettingsPlace Place;

    private MAButton mainSettingsButton;

    /// <summary>
    /// HandlePauseStateChanged clears this when the game is paused while the panel is closed.
    /// </summary>
    private bool canOpen = true;

    public enum SettingsPlace
    {
        Map,
        Level
    }

    void Start()
    {
        isOpen = false;
        canOpen = true;

        // check mute state
        if (Singleton<GameManager>.Instance.IsFxOn())
        {
            // The sprites show the state at start, and the click handlers keep them in step after
            // that.
            FxButton.gameObject.GetComponent<SpriteRenderer>().sprite = FxSpriteOn;
        }
        else
        {
            FxButton.gameObject.GetComponent<SpriteRenderer>().sprite = FxSpriteOff;
        }

        // check mute state
        if (Singleton<GameManager>.Instance.IsMusicOn())
        {
            MusicButton.gameObject.GetComponent<SpriteRenderer>().sprite = MusicSpriteOn;
        }
        else
        {
            MusicButton.gameObject.GetComponent<SpriteRenderer>().sprite = MusicSpriteOff;
        }
		// Hides the full-screen control by deactivating its parent object.
		FullScreenButton.transform.parent.gameObject.SetActive (false);

        // OnDestroy removes this subscription. OnEnable and OnDisable add and remove another one.
        GameManager.OnPauseStateChanged += HandlePauseStateChanged;
    }

    void OnEnable()
    {
        // The main button sits on this GameObject and may be absent, hence the checks. Restart and
        // BackToMenu are optional references too.
        mainSettingsButton = GetComponent<MAButton>();
        if (mainSettingsButton)
        {
            mainSettingsButton.OnClicked += HandleOnMainClicked;
        }
        MusicButton.OnClicked += HandleOnMusicClicked;
        FxButton.OnClicked += HandleOnFxClicked;
        FullScreenButton.OnClicked += HandleOnFullScreenClicked;
        if (RestartButton != null)
        {
            RestartButton.OnClicked += HandleOnRestartClicked;
        }
        if (BackToMenuButton != null)
        {
            BackToMenuButton.OnClicked += HandleOnBackToMenuClicked;
        }

        GameManager.OnPauseStateChanged += HandlePauseStateChanged;
    }

    void OnDisable()
    {
        if (mainSettingsButton)
        {
            mainSettingsButton.OnClicked -= HandleOnMainClicked;
        }
        MusicButton.OnClicked -= HandleOnMusicClicked;
        FxButton.OnClicked -= HandleOnFxClicked;
        FullScreenButton.OnClicked -= HandleOnFullScreenClicked;
        if (RestartButton != null)
        {
            RestartButton.OnClicked -= HandleOnRestartClicked;
        }
        if (BackToMenuButton != null)
        {
            BackToMenuButton.OnClicked -= HandleOnBackToMenuClicked;
        }

        GameManager.OnPauseStateChanged -= HandlePauseStateChanged;
    }

    void OnDestroy()
    {
        GameManager.OnPauseStateChanged -= HandlePauseStateChanged;
    }

    private bool CanOpen
    {
        // Opening is also blocked while ClearRedPegsController reports that it is showing.
        get { return canOpen && !ClearRedPegsController.IsShowing; }
    }

    void Update()
    {
        // Enabled is written only when it has to change, so the button follows CanOpen and
        // CanClick frame by frame.
        if (mainSettingsButton.Enabled)
        {
            if (CanOpen == false || CanClick == false)
            {
                mainSettingsButton.Enabled = false;
            }
        }
        else
        {
            if (CanOpen == true && CanClick == true)
            {
                mainSettingsButton.Enabled = true;
            }
        }

        if (isOpen)
        {
            // The full-screen state is read back every frame while the panel is open, rather than
            // set at click time.
            if (Singleton<GameManager>.Instance.IsFullScreen())
            {
                FullScreenButton.gameObject.GetComponent<SpriteRenderer>().sprite = FullScreenSpriteOn;
            }
            else
            {
                FullScreenButton.gameObject.GetComponent<SpriteRenderer>().sprite = FullScreenSpriteOff;
            }
        }
    }

    private void HandleOnBackToMenuClicked(GameObject gameObject)
    {
        if (CanClick == false)
        {
            return;
        }

        // With no life lost yet, the map loads at once. Otherwise the player confirms leaving
        // first.
        if (!Singleton<GameManager>.Instance.HasLifeBeenDeductedThisLevel)
        {
            StartCoroutine(LoadMap());
        }
        else
        {
            QuitLevelController.Show(QuitLevelController.QuitTarget.Map);
        }
    }

    private static IEnumerator LoadMap()
    {
        UIUtils.ShowLoading();
        // Waits until the current frame is rendered, so the loading indicator appears before the
        // map load begins.
        yield return new WaitForEndOfFrame();
        Singleton<GameManager>.Instance.LoadMap("settings");
    }

    private void HandleOnRestartClicked(GameObject gameObject)
    {
        if (CanClick == false)
        {
            return;
        }

        // Same rule as back to menu: restart directly, or confirm when a life has already been
        // deducted.
        if (!Singleton<GameManager>.Instance.HasLifeBeenDeductedThisLevel)
        {
            Singleton<GameManager>.Instance.RestartLevel();
        }
        else
        {
            QuitLevelController.Show(QuitLevelController.QuitTarget.Restart);
        }
    }

    private void HandleOnFxClicked(GameObject gameObject)
    {
        if (CanClick == false)
        {
            return;
        }

        // The sprite is picked from the state before the toggle: on shows the off sprite, and then
        // the flag flips.
        if (Singleton<GameManager>.Instance.IsFxOn())
        {
            FxButton.gameObject.GetComponent<SpriteRenderer>().sprite = FxSpriteOff;
        }
        else
        {
            FxButton.gameObject.GetComponent<SpriteRenderer>().sprite = FxSpriteOn;
        }
        Singleton<GameManager>.Instance.SetFxOn(!Singleton<GameManager>.Instance.IsFxOn());
    }

    private void HandleOnMusicClicked(GameObject gameObject)
    {
        if (CanClick == false)
        {
            return;
        }

        if (Singleton<GameManager>.Instance.IsMusicOn())
        {
            MusicButton.gameObject.GetComponent<SpriteRenderer>().sprite = MusicSpriteOff;
        }
        else
        {
            MusicButton.gameObject.GetComponent<SpriteRenderer>().sprite = MusicSpriteOn;
        }
        Singleton<GameManager>.Instance.SetMusicOn(!Singleton<GameManager>.Instance.IsMusicOn());
    }

    private void HandleOnFullScreenClicked(GameObject gameObject)
    {
        if (CanClick == false)
        {
            return;
        }

        Singleton<GameManager>.Instance.SetFullScreen(!Singleton<GameManager>.Instance.IsFullScreen());
    }

    private void HandleOnMainClicked(GameObject gameObject)
    {
        if (CanOpen && CanClick)
        {
            if (isOpen)
            {
                GetComponent<Animator>().SetTrigger("Close");
                // isOpen flips before SetGamePaused. If the pause event fires during that call,
                // HandlePauseStateChanged sees the panel as open and leaves canOpen alone.
                isOpen = !isOpen;

                // isOpen is already false here, so a pause event raised by this call sets canOpen
                // back to true.
                Singleton<GameManager>.Instance.SetGamePaused(false);
            }
            else
            {
                GetComponent<Animator>().SetTrigger("Open");
                isOpen = !isOpen;

                Singleton<GameManager>.Instance.SetGamePaused(true);
            }
        }
    }

    public void HandlePauseStateChanged(bool paused)
    {
        // Pauses caused by this panel are ignored while it is open, so only outside pauses change
        // canOpen.
        if (!isOpen)
        {
            canOpen = !paused;
        }
    }

    /// <summary>
    /// Lets other code trigger back to menu. The handler ignores the null sender, and CanClick
    /// still applies.
    /// </summary>
    public void PerformBackToMenuClick()
    {
        HandleOnBackToMenuClicked(null);
    }

    private bool CanClick
    {
        get
        {
            // In a level, clicks count only while the level screen is on top of UIManager's stack.
            // On the map they always count.
            if (Place == SettingsPlace.Level)
            {
                return UIManager.TopScreen == LevelController.ScreenID;
            }

            return true;
        }
    }

}
