using UnityEngine;

public class GemMachineMapButton : MonoBehaviour {
	public static bool seenTutorial;

	public MAButton Button;

	void Awake() {
		seenTutorial = GemMachine.TutorialShown;
		if (Button == null) {
			Button = GetComponent<MAButton>();
		}
	}

	void OnEnable() {
		Button.OnClicked += HandleOnClicked;
	}

	void OnDisable() {
		Button.OnClicked -= HandleOnClicked;
	}

	void HandleOnClicked(GameObject sender) {
		GemMachine.InitGemMachineValues(true);
		GemMachine.ShowGemMachinePopup();
	}
}
