/*
 * Routes the back button to the settings back-to-menu action, ignoring it on level 1 or lower and
 * whenever another screen is above the "sheep" screen.
 */
using UnityEngine;

public class LevelController : MonoBehaviour
{
	public const string ScreenID = "sheep";

	public SettingsController Settings;

	private void OnEnable()
	{
		AppHelper.OnBackPressed += HandleOnBackPressed;
	}

	private void OnDisable()
	{
		AppHelper.OnBackPressed -= HandleOnBackPressed;
	}

	private void HandleOnBackPressed()
	{
		if (GameManager.Instance.CurrentLevel <= 1)
		{
			return;
		}

		if (UIManager.IsTopScreen(ScreenID))
		{
			Settings.PerformBackToMenuClick();
		}
	}
}
