/*
 * Holds the game paused while a tutorial panel is enabled: the button fires the animator trigger
 * and an optional analytics event, and the animation's end calls OnAnimationComplete, which raises
 * Complete and disables the object, unpausing through OnDisable. The Play methods each play their
 * clip only if one is assigned.
 */
using UnityEngine;
using System;

public class TutorialController : MonoBehaviour {

    public MAButton TriggerButton;
    public string TriggerKey;
    public Animator TutAnimator;
    public AudioClip PopSound;
    public AudioClip PopSound2;
    public AudioClip CharacterInSound;
    public AudioClip CharacterOutSound;
    public AudioClip MessageCloseSound;
    public string OnClickAnalytic;

    public event Action Complete;

    public void OnAnimationComplete() {
        if (Complete != null) {
            Complete(); 
        }
        // Complete is raised before deactivation, so listeners run while the game is still paused.
        this.gameObject.SetActive(false);
    }

    void OnEnable() {
        Singleton<GameManager>.Instance.SetGamePaused(true);
        PowerUp.OnAnimationStateChanged(true);
        // Subscribing here and removing in OnDisable keeps one handler however often the panel is
        // re-enabled.
        TriggerButton.OnClicked += HandleOnClicked;
    }

    void OnDisable() {

        // Unlike OnEnable, this checks the GameManager instance before unpausing.
        if (Singleton<GameManager>.Instance != null) {
            Singleton<GameManager>.Instance.SetGamePaused(false);
        }

        PowerUp.OnAnimationStateChanged(false);
        TriggerButton.OnClicked -= HandleOnClicked;
        
    }
    
    void HandleOnClicked(GameObject gameObject) {
        if (TutAnimator != null) {
            TutAnimator.SetTrigger(TriggerKey);
        }

        if (!string.IsNullOrEmpty(OnClickAnalytic)) {
            Singleton<AnalyticsManager>.Instance.Track(OnClickAnalytic);
        }
    }

    public void PlayPopSound() {
        if (PopSound != null) {
            Singleton<GameManager>.Instance.PlayFx(PopSound);
        }
    }

    public void PlayPopSound2() {
        if (PopSound2 != null) {
            Singleton<GameManager>.Instance.PlayFx(PopSound2);
        }
    }

    public void PlayCharacterInSound() {
        if (CharacterInSound != null) {
            Singleton<GameManager>.Instance.PlayFx(CharacterInSound);
        }
    }

    public void PlayCharacterOutSound() {
        if (CharacterOutSound != null) {
            Singleton<GameManager>.Instance.PlayFx(CharacterOutSound);
        }
    }

    public void PlayMessageCloseSound() {
        if (MessageCloseSound != null) {
            Singleton<GameManager>.Instance.PlayFx(MessageCloseSound);
        }
    }
}
