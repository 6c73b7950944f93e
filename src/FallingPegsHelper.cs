/*
 * Collects hit pegs during a turn. At turn end it pauses the game, announces the start, darkens
 * the screen, waits the dark-in time, plays a sound and starts every queued peg falling. Each peg
 * leaves the list when its Destroyed event fires. Once the list is empty, the game unpauses,
 * listeners hear false, the screen clears and the callback runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FallingPegsHelper : MonoBehaviour {

	public delegate void FallingPegsStateChangeDelg(bool started);
	public static event FallingPegsStateChangeDelg OnFallingPegsStateChanged;

	public Color Color;
	public AudioClip fxSound;

	List<FallingPeg> markedPegs;

	void Start() {
		markedPegs = new List<FallingPeg>();
	}

	public void OnTurnEnd(System.Action callback) {
		StartCoroutine(TurnEndInternal(callback));
	}

	IEnumerator TurnEndInternal(System.Action callback) {

        GameManager.Instance.SetGamePaused(true);

		if (OnFallingPegsStateChanged != null) {
			OnFallingPegsStateChanged(true);
		}

		GameDarkScreen.StartBackgroundDarkScreen();

		//Wait until the screen is fully dark
		yield return new WaitForSeconds(GameDarkScreen.Instance.DarkInTime);

		//play an explosive fx sound
        GameManager.Instance.PlayFx(fxSound);

		foreach (var fp in markedPegs) {
			fp.StartFall();
		}

		yield return StartCoroutine(WaitForPegsToDrop(callback));
	}

	public void AddPeg(FallingPeg fp) {
		// Duplicates are ignored so each peg is subscribed and listed once.
		if (!markedPegs.Contains(fp)) {
			fp.Destroyed += RemovePeg;
			markedPegs.Add(fp);
		}
	}

	public void RemovePeg(FallingPeg fp) {
		fp.Destroyed -= RemovePeg;
		markedPegs.Remove(fp);
	}

	IEnumerator WaitForPegsToDrop(System.Action callback) {
		//If there are still pegs falling, wait untill they are dropped
		while (markedPegs.Count > 0) {
			yield return null;
		}

		if (OnFallingPegsStateChanged != null) {
			OnFallingPegsStateChanged(false);
		}

        GameManager.Instance.SetGamePaused(false);

		GameDarkScreen.StopBackgroundDarkScreen();

		callback();
	}
}
