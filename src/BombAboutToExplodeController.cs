using System;
using System.Collections;
using UnityEngine;

public class BombAboutToExplodeController : MonoBehaviour
{
	private const string ScreenID = "BombAboutToExplode";

	public GameObject ScreenHolder;
	public MAButton BuyButton;
	public MAButton CloseButton;
	public tk2dTextMesh TurnsText;
	public tk2dTextMesh PriceText;

	public event Action OnClosed;

	private static bool isFallingBomb;
	private int turns;
	private int price;

	public static IEnumerator Show(bool fallingBomb)
	{
		isFallingBomb = fallingBomb;
		yield return Application.LoadLevelAdditiveAsync(ScreenID);
	}

	void Start()
	{
		UIManager.PushScreen(ScreenID, false);
		turns = SettingsData.GetDefaultInt("timebomb_turns_number", 5);
		price = SettingsData.GetDefaultInt("timebomb_turns_price", 9);
		TurnsText.SetTextRecursive(string.Format("+{0} Turns", turns));
		PriceText.SetTextRecursive(price.ToString());
	}

	void OnEnable()
	{
		Singleton<GameManager>.Instance.SetGamePaused(true);
		BuyButton.OnClicked += HandleOnBuyClicked;
		CloseButton.OnClicked += HandleOnCloseClicked;
		AppHelper.OnBackPressed += Close;
	}

	void OnDisable()
	{
		Singleton<GameManager>.Instance.SetGamePaused(false);
		BuyButton.OnClicked -= HandleOnBuyClicked;
		CloseButton.OnClicked -= HandleOnCloseClicked;
		AppHelper.OnBackPressed -= Close;
	}

	private void HandleOnBuyClicked(GameObject sender)
	{
		if (Singleton<UserData>.Instance.Gems < price)
		{
			Singleton<UIManager>.Instance.ShowScreenInAppGems(ScreenID);
			return;
		}
		Singleton<UserData>.Instance.ReduceGems(price, false);
		if (isFallingBomb)
		{
			foreach (FallingTimeBomb bomb in FindObjectsOfType<FallingTimeBomb>())
			{
				bomb.Turns += turns;
				bomb.UpdateTurns();
			}
		}
		else
		{
			foreach (TimeBomb bomb in FindObjectsOfType<TimeBomb>())
			{
				bomb.Turns += turns;
				bomb.UpdateTurns();
			}
		}
		Close();
	}

	private void HandleOnCloseClicked(GameObject sender)
	{
		Close();
	}

	private void Close()
	{
		UIManager.PopScreen();
		ScreenHolder.SetActive(false);
		Destroy(ScreenHolder);
		if (OnClosed != null)
		{
			OnClosed();
		}
	}
}
