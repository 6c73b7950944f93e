/*
 * Hides every target, then switches each one on after its own delay from a recorded start time,
 * and enables an animator after a separate delay; startOnEnable picks whether that start is taken
 * once in Start or on each enable.
 */
using UnityEngine;

public class DelayShowObject : MonoBehaviour {
    public GameObject[] Targets;
    public float[] DelayTimes;
    public Animator TargetAnimator;
    public float AnimatorDelay;
    public bool startOnEnable;
    private float activeTime;

    // Use this for initialization
    void Start() {
        if (startOnEnable) {
            return;
        }
        for (int i = 0; i < Targets.Length; i++) {
            Targets[i].SetActive(false);
        }
        activeTime = Time.time;

    }

    void OnEnable() {
        if (!startOnEnable) {
            return;
        }
        for (int i = 0; i < Targets.Length; i++) {
            Targets[i].SetActive(false);
        }
        activeTime = Time.time;
    }

    // Update is called once per frame
    void Update() {
        for (int i = 0; i < Targets.Length; i++) {
            // DelayTimes is read in step with Targets, so it needs at least as many entries.
            if (DelayTimes[i] + activeTime < Time.time && !Targets[i].activeSelf) {
                Targets[i].SetActive(true);
            }
        }
        if (TargetAnimator && AnimatorDelay + activeTime < Time.time && TargetAnimator.enabled == false) {
            TargetAnimator.enabled = true;
        }
    }
}
