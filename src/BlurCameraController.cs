/*
 * While enabled, each fail-effect event turns the blur and popup cameras on for five seconds. A
 * second event inside that window starts another timer, and whichever timer ends first turns both
 * off.
 */
using UnityEngine;
using System.Collections;

public class BlurCameraController : MonoBehaviour {
    public GameObject BlurCamera;
    public GameObject PopupCamera;

    void OnEnable() {
        GameManager.OnFailEffectStart += FailEffect;
    }

    void OnDisable() {
        GameManager.OnFailEffectStart -= FailEffect;
    }

    void FailEffect() {
        StartCoroutine(FailEffectAnimate());
    }

    IEnumerator FailEffectAnimate() {
        BlurCamera.SetActive(true);
        PopupCamera.SetActive(true);
        yield return new WaitForSeconds(5);
        BlurCamera.SetActive(false);
        PopupCamera.SetActive(false);
    }
}
