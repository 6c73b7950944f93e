using UnityEngine;

public class FTUE : MonoBehaviour {
	public TutorialController Tutorial;

	public void RestartTutorial() {
		if (!Tutorial.gameObject.activeSelf) {
			Tutorial.gameObject.SetActive(true);
		}
	}
}
