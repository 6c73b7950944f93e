/*
 * Runs an additively loaded dialog that raises the player's maximum lives to a second setting,
 * refills lives to that maximum and shows the old and new maxima. Closing by button or back press
 * pops the screen and destroys the root, and that destruction fires the queued completion
 * callbacks.
 */
using UnityEngine;
using System;

public class SonySelectDialogController : MonoBehaviour
{
	public GameObject Root;
	public MAButton CloseButton;
	public tk2dTextMesh TitleText;
	public tk2dTextMesh BodyText;
	public tk2dTextMesh LivesBefore;
	public tk2dTextMesh LivesAfter;

	private static Action completeHandler;

	void OnEnable()
	{
		AppHelper.OnBackPressed += HandleOnBackPressed;
		CloseButton.OnClicked += HandleOnCloseClicked;
	}

	void OnDisable()
	{
		AppHelper.OnBackPressed -= HandleOnBackPressed;
		CloseButton.OnClicked -= HandleOnCloseClicked;
	}

	void OnDestroy()
	{
		// Cleared before invoking, so a callback that calls ShowPop starts a new queue instead of
		// being run again.
		Action handler = completeHandler;
		completeHandler = null;
		if (handler != null)
			handler();
	}

	void Start() {
		int oldMax = SettingsData.GetDefaultInt("lives_amount", 5);
		int newMax = SettingsData.GetDefaultInt("lives_amount_sony", 5);

		Singleton<UserData>.Instance.SetMaxLives(newMax);
		// With 2 lives and a new maximum of 8 this adds 6.
		Singleton<UserData>.Instance.AddLives(newMax - Singleton<UserData>.Instance.Lives);
		
		UIManager.PushScreen(ScreenID, false);

		LivesBefore.text = oldMax.ToString();
		LivesAfter.text = newMax.ToString();

		// persist that we showed the dialog
		UserData.SetValue("sony_dialog_shown", 1, true);
	}

	void HandleOnBackPressed()
	{
		HandleOnCloseClicked(null);
	}

	void HandleOnCloseClicked (GameObject button)
	{
		UIManager.PopScreen();
		this.Root.SetActive(false);
		Destroy(this.Root);
	}

	const string ScreenID = "SonySelectDialog";

	public static void ShowPop(Action onComplete = null)
	{
		// Queued even when the dialog is already on top, so it fires when that open dialog closes.
		completeHandler += onComplete;	
		if (UIManager.TopScreen.Equals(ScreenID))
			return;
		Application.LoadLevelAdditive(ScreenID);
	}
}
