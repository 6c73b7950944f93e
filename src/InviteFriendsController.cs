using System;
using UnityEngine;

public class InviteFriendsController : MonoBehaviour
{
	private const string ScreenID = "InviteFriendsDialog";

	private static Action onClosed;

	public GameObject ScreenHolder;
	public MAButton CloseButton;

	void Start()
	{
		UIManager.PushScreen(ScreenID, false);
	}

	void OnEnable()
	{
		CloseButton.OnClicked += HandleOnCloseClicked;
		AppHelper.OnBackPressed += HandleOnBackPressed;
	}

	void OnDisable()
	{
		CloseButton.OnClicked -= HandleOnCloseClicked;
		AppHelper.OnBackPressed -= HandleOnBackPressed;
	}

	void HandleOnBackPressed()
	{
		HandleOnCloseClicked(null);
	}

	void HandleOnCloseClicked(GameObject gameObject)
	{
		UIManager.PopScreen();
		ScreenHolder.SetActive(false);
		Destroy(ScreenHolder);

		Action closed = onClosed;
		onClosed = null;
		if (closed != null)
		{
			closed();
		}
	}

	public static void ShowControllerByBehaviour(string source, string behaviour, Action onComplete)
	{
		onClosed = onComplete;
		Singleton<AnalyticsManager>.Instance.Track("invite_friends_show", new System.Collections.Generic.Dictionary<string, string> { { "source", source }, { "behaviour", behaviour ?? "default" } });
		Application.LoadLevelAdditive(string.IsNullOrEmpty(behaviour) ? ScreenID : behaviour);
	}
}
