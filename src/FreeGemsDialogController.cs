/*
 * Runs the free-gems dialog scene. Show stores the source and callback in statics and loads the
 * scene, and Start registers the screen and requests videos. The offer button opens the offer
 * wall, and a finished video grants gems and closes the dialog. The stored callback fires from
 * OnDestroy.
 */
using UnityEngine;

public class FreeGemsDialogController : MonoBehaviour 
{
	private static System.Action onComplete;

	public GameObject ScreenHolder;
	private static string Source;

	public MAButton SeeOfferButton;
	public MAButton WatchVideoButton;
	public MAButton CloseButton;

	private const string ScreenID = "FreeGemsDialog";

	private void Start () 
	{
		UIManager.PushScreen(ScreenID, false);
		VideoAds.Instance.RequestVideos();
	}

	private void OnEnable()
	{
		AppHelper.OnBackPressed += HandleBackPressed;
		SeeOfferButton.OnClicked += HandleCompleteOffersClicked;
		WatchVideoButton.OnClicked += HandleWatchVideoButtonClicked;
		CloseButton.OnClicked += HandleOnClicked;
	}

	private void OnDisable()
	{
		AppHelper.OnBackPressed -= HandleBackPressed;
		SeeOfferButton.OnClicked -= HandleCompleteOffersClicked;
		WatchVideoButton.OnClicked -= HandleWatchVideoButtonClicked;
		CloseButton.OnClicked -= HandleOnClicked;
	}

	private void OnDestroy()
	{
		if (VideoAds.InstanceExists)
		{
			VideoAds.Instance.VideoEnded -= HandleVideoEnded;
		}

		// Clears the static before invoking it, so the callback runs only once and a Show called
		// from inside it keeps its new callback.
		var temp = onComplete;
		onComplete = null;

		if (temp != null)
		{
			temp();
		}
	}

	private void HandleBackPressed()
	{
		Close();
	}

	private void HandleOnClicked(GameObject gameObject)
	{
		Close();
	}

	private void Close()
	{
		UIManager.PopScreen();
		Destroy(ScreenHolder);

		ActionManager.Instance.EvaluateRules("offers_closed", null);
	}

	private void HandleCompleteOffersClicked(GameObject gameObject)
	{
		var monetizationPlugin = FindObjectOfType<MonetizationPlugin>();

		if (monetizationPlugin == null)
		{
			Debug.LogError("Cannot find the MonetizationPlugin object!");
		}
		else
		{
			monetizationPlugin.OpenOfferWall(Source);
		}
	}

	private void HandleWatchVideoButtonClicked(GameObject gameObject)
	{
		// Detaches itself so repeated taps cannot start a second video; HandleVideoEnded attaches
		// it again.
		WatchVideoButton.OnClicked -= HandleWatchVideoButtonClicked;

		AnalyticsManager.Instance.Track("open_video_for_gems");
		ShowVideo();
	}

	private void ShowVideo()
	{
		VideoAds.Instance.VideoEnded += HandleVideoEnded;
		VideoAds.Instance.ShowVideo();
	}

	private void HandleVideoEnded(bool complete)
	{
		// Unsubscribes first, so one ended video is handled once even if VideoEnded fires again
		// later.
		VideoAds.Instance.VideoEnded -= HandleVideoEnded;

		WatchVideoButton.OnClicked += HandleWatchVideoButtonClicked;

		if (complete)
		{
			AnalyticsManager.Instance.Track("video_received_gems");

			// The reward falls back to 1, giving "You received 1 Gem"; a setting of 3 gives "You
			// received 3 Gems".
			var count = SettingsData.GetDefaultInt("watch_video_reward", 1);
			UserData.Instance.IncrementGems(count, false);
			NativeNotification.Show("Congratulations", string.Format("You received {0} {1}", count, count == 1 ? "Gem" : "Gems"));

			// Only a finished video closes the dialog; a skipped one leaves it open with the
			// button usable again.
			Close();
		}
	}

	public static void Show(string source, System.Action onComplete)
	{
        FreeGemsDialogController.onComplete = onComplete;
		FreeGemsDialogController.Source = source;
		Application.LoadLevelAdditive(ScreenID);
	}
}
