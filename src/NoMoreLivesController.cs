using System;
using System.Collections.Generic;
using UnityEngine;

public class NoMoreLivesController : MonoBehaviour
{
	private const string ScreenID = "NoMoreLives";

	public GameObject ScreenHolder;
	public MAButton CloseButton;
	public tk2dTextMesh TimerText;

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

	void Update()
	{
		if (Singleton<UserData>.Instance.Lives > 0)
		{
			HandleOnCloseClicked(null);
			return;
		}

		TimeSpan timeUntilLife = Singleton<UserData>.Instance.TimeUntilNextLife();
		TimerText.text = string.Format("{0:00}:{1:00}", (int)timeUntilLife.TotalMinutes, timeUntilLife.Seconds);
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
	}

	public static void ShowPop(string source)
	{
		Singleton<AnalyticsManager>.Instance.Track("no_more_lives", new Dictionary<string, string> { { "source", source } });
		Application.LoadLevelAdditive(ScreenID);
	}
}
