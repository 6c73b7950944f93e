/*
 * Watches PauseGameAnimation each frame and reacts only to changes: it notifies
 * PowerUp.OnAnimationStateChanged and, when UseDarkScreen is set, starts or stops the dark screen.
 */
using UnityEngine;

public class GameAnimationPause : MonoBehaviour
{
    public bool PauseGameAnimation = false;
    private bool lastPauseGameAnimation = false;

    public bool UseDarkScreen = true;

    /// <summary>
    /// Clearing the flag and running Update ends a pause left on when the component was disabled,
    /// sending the stop notification, before the change tracker is reset.
    /// </summary>
    void OnEnable()
    {
        PauseGameAnimation = false;
        Update();
        lastPauseGameAnimation = false;
    }

    void Update()
    {
        if (!lastPauseGameAnimation && PauseGameAnimation)
        {
            lastPauseGameAnimation = PauseGameAnimation;
            PowerUp.OnAnimationStateChanged(true);
            if (UseDarkScreen)
            {
                GameDarkScreen.StartDarkScreen();
            }
        }

        if (lastPauseGameAnimation && !PauseGameAnimation)
        {
            lastPauseGameAnimation = PauseGameAnimation;
            PowerUp.OnAnimationStateChanged(false);
            if (UseDarkScreen)
            {
                GameDarkScreen.StopDarkScreen();
            }
        }
    }
}
