using System.Collections.Generic;
using UnityEngine;

public class BoosterPreGameButton : MonoBehaviour
{
	public static int CurrentLevel = 1;

	private static readonly List<string> pickedBoosters = new List<string>();
	private static bool listening;

	public string BoosterName;
	public GameObject LockObject;
	public GameObject PickedObject;
	public tk2dTextMesh AmountText;

	private MAButton button;

	private int Amount
	{
		get { return UserData.GetValueInt(BoosterName, 0); }
	}

	void Awake()
	{
		button = GetComponent<MAButton>();
		if (!listening)
		{
			listening = true;
			GameManager.OnLevelStarted += HandleOnLevelStarted;
		}
	}

	void Start()
	{
		pickedBoosters.Remove(BoosterName);
		bool unlocked = Singleton<BoostersManager>.Instance.CanRunOnLevel(BoosterName, CurrentLevel);
		LockObject.SetActive(!unlocked);
		button.Enabled = unlocked && Amount > 0;
		Refresh();
	}

	void OnEnable()
	{
		button.OnClicked += HandleOnClicked;
	}

	void OnDisable()
	{
		button.OnClicked -= HandleOnClicked;
	}

	void HandleOnClicked(GameObject sender)
	{
		if (!pickedBoosters.Remove(BoosterName))
		{
			pickedBoosters.Add(BoosterName);
		}
		Refresh();
	}

	void Refresh()
	{
		PickedObject.SetActive(pickedBoosters.Contains(BoosterName));
		AmountText.text = Amount.ToString();
	}

	static void HandleOnLevelStarted()
	{
		foreach (BoosterBase booster in FindObjectsOfType<BoosterBase>())
		{
			string boosterName = booster.GetType().Name;
			if (pickedBoosters.Remove(boosterName))
			{
				UserData.SetValue(boosterName, UserData.GetValueInt(boosterName, 0) - 1, true);
				booster.ApplyBooster();
			}
		}
		pickedBoosters.Clear();
	}
}
