/*
 * Runs the timed gem-reward popup: static fields hold the machine level, reward, claim interval
 * and last collect time, loaded from local user data and level-keyed remote settings, with server
 * time able to overwrite the last collect time. Each frame, the countdown is redrawn, and when it
 * expires the screen switches to a gem-available state. Collecting records the claim with the
 * server first and awards gems only after the collect animation ends, if that record succeeded.
 * Upgrading spends gems, raises the stored level and reloads the level values. Back-button
 * handling is subscribed and unsubscribed through one flag so animations can lock it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GemMachine : MonoBehaviour
{
	private const string ScreenID = "GemMachine";
	#region Constants
	private const string NoNetworkTitle = "Sorry...";
	private const string NoNetworkMessage = "Could not connect to server";
	#endregion

	#region Fields

	/// <summary>
	/// Static so values survive between showings of the screen; InitGemMachineValues fills them and
	/// UpdateTime and RefreshButtonState read them.
	/// </summary>
	private static int gemReward;
	private static TimeSpan secondsBetweenGemClaims;
	private static int machineLevel;
	private static int upgradeCost;
	private static DateTime lastGemCollectTime;
	private static bool syncedTimeWithServer;

	private bool isGemAvailable;
	/// <summary>
	/// Set only by onSuccessfulStoreTime and consumed and reset in HandleGemCollected, so one
	/// successful server store pays out exactly one reward.
	/// </summary>
	private bool GemCollectTimeStoredSuccessfuly;
	/// <summary>
	/// Tracks whether HandleOnBackPressed is currently subscribed to AppHelper.OnBackPressed, so
	/// repeated calls never add or remove it twice.
	/// </summary>
	private bool isBackButtonActive;

	#endregion

	#region Components

	[Space(10)]
	[Header("Top most gameobject which contains the scene content and, animation manager and the fade to white anim")]
	public GameObject ScreenHolder;
	public GemMachineAnimationManager animationManager;
	public GameObject whiteAnimTemplate;

	//Time
	[Space(10)]
	[Header("Time labels")]
	public tk2dTextMesh dayTens;
	public tk2dTextMesh day;
	public tk2dTextMesh hourTens;
	public tk2dTextMesh hour;
	public tk2dTextMesh minuteTens;
	public tk2dTextMesh minute;

	//Time indicators
	[Header("Time Indicators")]
	[Space(10)]
	public tk2dTextMesh dIndicator;
	public tk2dTextMesh hIndicator;
	public tk2dTextMesh mIndicator;

	//Text mesh
	[Header("Text Labels")]
	[Space(10)]
	public tk2dTextMesh UnderMachineTextParent;
	public tk2dTextMesh UnderMachineTextChild;
	public tk2dTextMesh UpgradeCostTextParent;
	public tk2dTextMesh UpgradeCostTextChild;
	public tk2dTextMesh BoardText;

	//Buttons
	[Header("Buttons")]
	[Space(10)]
	public MAButton collectBtn;
	public MAButton laterBtn;
	public MAButton upgradeBtn;
	public MAButton laterCenteredButton;
	#endregion

	#region Static properties

	public static event Action onComplete;
	public static event Action onRefreshTime;

	public static int GemReward { get { return gemReward; } }
	public static TimeSpan SecondsBetweenGemClaims { get { return secondsBetweenGemClaims; } }
	/// <summary>
	/// Negative once the gem is ready; e.g. last collect 10:00, 25200 s interval and now 15:00
	/// gives 2 hours left.
	/// </summary>
	public static TimeSpan NextGemCollectTime { get { return (lastGemCollectTime + secondsBetweenGemClaims) - System.DateTime.UtcNow; } }
	public static int MachineLevel { get { return machineLevel; } }
	public static int UpgradeCost { get { return upgradeCost; } }
	public static DateTime LastGemCollectTime { get { return lastGemCollectTime; } }
	public static bool SyncedTimeWithServer { get { return syncedTimeWithServer; } }
	public static bool TutorialShown { get { return UserData.GetValueBool("GemMachineSeenTutorial", false); } set { UserData.SetValue("GemMachineSeenTutorial", value); } }
	#endregion

	#region Properties

	public bool IsGemAvailable{ get { return isGemAvailable; } }

	#endregion

	#region static Methods

	public static void ShowGemMachinePopup()
	{
		// The screen is pushed onto the UI stack before its scene is loaded additively, and Exit
		// pops it again.
		UIManager.PushScreen(ScreenID);
		Application.LoadLevelAdditive(ScreenID);
	}

	/// <summary>
	/// The server time request is asynchronous, so lastGemCollectTime may later be replaced by
	/// OnReceiveServerTime after the remote settings below are read.
	/// </summary>
	public static void InitGemMachineValues(bool includeServerTime)
	{
		machineLevel = UserData.GetValueInt("GemMachineLevel", 1);
		// Defaults to the current time, so with no stored value the full interval must pass; the
		// string round trip relies on DateTime's current-culture ToString and Parse.
		lastGemCollectTime = DateTime.Parse(UserData.GetValueStr("GemMachineLastCollectTime", System.DateTime.UtcNow.ToString()));

		if (!GemMachineMapButton.seenTutorial)
		{
			// A time this far in the past makes the countdown already expired, so the gem is
			// immediately available.
			lastGemCollectTime = new DateTime(1970, 1, 1);
		}

		if (includeServerTime)
			Singleton<PengiClient>.Instance.GetServerTime("GemMachineCollect", OnReceiveServerTime, true);

		//grab remote settings
		gemReward = SettingsData.GetDefaultInt("GemMachineRewardForLevel" + machineLevel, 1);
		// 25200 seconds is 7 hours; an upgrade cost of -1 makes RefreshButtonState show the
		// maxed-out message instead of the upgrade button.
		secondsBetweenGemClaims = new TimeSpan(0, 0, SettingsData.GetDefaultInt("GemMachineNextGemSecondsForLevel" + machineLevel, 25200));
		upgradeCost = SettingsData.GetDefaultInt("GemMachineUpgradeCostForLevel" + machineLevel, -1);
	}

	/// <summary>
	/// Elapsed time is measured on the server clock and applied to the device's UtcNow; e.g. first
	/// = 1000 and now = 4600 put the last collect one hour before the local current time.
	/// </summary>
	private static void OnReceiveServerTime(bool isSuccess, double first, double now, bool complete)
	{
		if(!isSuccess)
		{
			return;
		}
		if (complete)
		{
			lastGemCollectTime = System.DateTime.UtcNow - (Utils.UnixTimeStampToDateTime(now) - Utils.UnixTimeStampToDateTime(first));
			UserData.SetValue("GemMachineLastCollectTime", lastGemCollectTime.ToString());
			GemMachineMapButton.seenTutorial = true;
			TutorialShown = true;
		}
		else
		{	
			// With no completed event on the server, the machine is treated as never collected and
			// the tutorial as not shown.
			lastGemCollectTime = new DateTime(1970,1,1);
			TutorialShown = false;
		}

		// Set only after a successful reply, and listeners are told to refresh their displayed
		// time.
		syncedTimeWithServer = true;

		if (onRefreshTime != null)
			onRefreshTime();
	}

	#endregion

	#region Behaviour cycle

	void OnEnable()
	{
		// Each subscription here has a matching removal in OnDisable so handlers do not stack up
		// across enable cycles.
		collectBtn.OnClicked += CollectGem;
		laterBtn.OnClicked += Exit;
		upgradeBtn.OnClicked += UpgradeMachine;
		laterCenteredButton.OnClicked += Exit;
		SetBackButtonActive(true);
	}

	void OnDisable()
	{
		collectBtn.OnClicked -= CollectGem;
		laterBtn.OnClicked -= Exit;
		laterCenteredButton.OnClicked -= Exit;
		upgradeBtn.OnClicked -= UpgradeMachine;
		SetBackButtonActive(false);
	}

	void Update ()
	{
		UpdateTime();
	}

	void Awake ()
	{
		// Laid out from whatever static values exist when the scene loads.
		RefreshButtonState ();

		animationManager.SkipTutorial = GemMachineMapButton.seenTutorial;

		if (!GemMachineMapButton.seenTutorial)
		{
			//Hide buttons and animate them in once the initial rollin anim is done
			HideButtons();
			// The back button stays locked until the roll-in ends; HandleRollInEnd only re-enables
			// it, and the buttons return through the show-gem or collect paths.
			animationManager.OnRollInEnd += HandleRollInEnd;
		}

		ActivateWhiteScreen ();
	}

	private void Exit(GameObject sender)
	{
		// Pops the UI stack and destroys the whole scene content, not just this component.
		UIManager.PopScreen();
		Destroy(ScreenHolder);

		if (onComplete != null)
		{
			onComplete();
			// Cleared after firing so a listener from one showing is not called again the next
			// time the popup opens.
			onComplete = null;
		}
	}

	void HandleOnBackPressed ()
	{
		Exit(null);
	}

	/// <summary>
	/// Claims the gem.
	/// </summary>
	public void CollectGem(GameObject sender)
	{
		//Lock the back button
		SetBackButtonActive(false);

		// StoreTime replies asynchronously; if its success has not arrived by the time the collect
		// animation ends, HandleGemCollected treats the claim as a network failure.
		animationManager.OnGemCollectEnd += HandleGemCollected;

		StoreTime ();
		HideButtons();
		animationManager.StartClaimGem();
		
	}

	void HandleGemCollected ()
	{
		//Unlock the back button
		SetBackButtonActive (true);

		animationManager.OnGemCollectEnd -= HandleGemCollected;

		// Without a stored time no gems are given, so a client cannot collect twice without a
		// successful server reset.
		if(GemCollectTimeStoredSuccessfuly)
		{
			//Note: if the player quits the scene before this code is reached, the gem will not be awarded :)
			Singleton<UserData>.Instance.IncrementGems(gemReward, false);
			GemCollectTimeStoredSuccessfuly = false;

			SendAnalyticsCollect();

			isGemAvailable = false;
			UserData.SetValue("GemMachineSeenTutorial", true);			
			GemMachineMapButton.seenTutorial = true;
		}
		else
		{
			Singleton<AnalyticsManager>.Instance.Track("gem_machine_collect_timeout");
			// On failure lastGemCollectTime is unchanged, so the RefreshButtonState call below
			// shows the collect button again for another try.
			NativeNotification.ShowWithResult(NoNetworkTitle, NoNetworkMessage, "Back", "Retry", NetworkErrorResult);
		}

		RefreshButtonState();
	}

	void NetworkErrorResult (bool success)
	{
		//Quit when user clicks "back"
		if(!success)
		{
			// Retry returns true and needs no action here because the collect button is already
			// visible again.
			Exit(null);
		}
	}

	/// <summary>
	/// Upgrades the machine.
	/// </summary>
	public void UpgradeMachine(GameObject sender)
	{
		//If not enough gems, show iap screen
		if (Singleton<UserData>.Instance.Gems >= upgradeCost)
		{
			// The upgrade button is shown only when upgradeCost is above zero, so normally this
			// branch pays a real cost.
			SetBackButtonActive(false);

			// Sent before the level is incremented so the analytics report the target level and
			// the cost being paid.
			SendAnalyticsUpgrade();

			//remove gems from player
			Singleton<UserData>.Instance.ReduceGems(upgradeCost, false);
		
			//Let gem machine know to load the next level next time it loads
			UserData.SetValue( "GemMachineLevel", ++machineLevel );

			//Load new values for cost and such
			InitGemMachineValues(false);
		
			//Play  the building animation
			HideButtons();
			animationManager.OnLevelUpEnd += HandleUpgradeComplete;
			animationManager.StartLevelUp();
		}
		//Not enough gems
		else
		{
			// The in-app gem screen is opened with this screen's ID.
			Singleton<UIManager>.Instance.ShowScreenInAppGems(ScreenID);

		}
	}

	void HandleUpgradeComplete ()
	{
		// Unsubscribed so a later upgrade does not run this handler twice.
		animationManager.OnLevelUpEnd -= HandleUpgradeComplete;
		SetBackButtonActive (true);
		RefreshButtonState ();
	}

	private void ActivateWhiteScreen ()
	{
		// An existing WhiteScreen in the loaded scenes is reused; otherwise the template is
		// created as a child of this object.
		WhiteScreen wScreen = FindObjectOfType<WhiteScreen> ();

		GameObject screen;

		if (wScreen == null)
		{

			screen = (GameObject)Instantiate (whiteAnimTemplate);

			screen.transform.parent = transform;
		}
		else
		{
			screen = wScreen.gameObject;
		}

		// Moved to the PopUp layer before the fade from white is played.
		screen.layer = LayerMask.NameToLayer("PopUp");
		screen.GetComponent<Animation>().Play("FadeFromWhite");
	}

	private void SetBackButtonActive (bool isActive)
	{
		// Each branch acts only on a real state change, so redundant calls do nothing.
		if (isBackButtonActive && !isActive) { 
			AppHelper.OnBackPressed -= HandleOnBackPressed;
			isBackButtonActive = false;
		}

		if (!isBackButtonActive && isActive)
		{
			AppHelper.OnBackPressed += HandleOnBackPressed;
			isBackButtonActive = true;
		}


	}

	void HandleRollInEnd ()
	{
		animationManager.OnRollInEnd -= HandleRollInEnd;
		SetBackButtonActive (true);
	}

	#endregion

	#region Methods

	/// <summary>
	/// Six digit labels are shared by two formats: with a day or more, they show days, hours and
	/// minutes, e.g. 1 d 5 h 42 m shows 01d05h42m; under a day, they show hours, minutes and
	/// seconds, e.g. 03h07m09s.
	/// </summary>
	private void UpdateTime ()
	{
		//Update text
		TimeSpan timeRemaining = lastGemCollectTime.Add(SecondsBetweenGemClaims) - DateTime.UtcNow;

		if (timeRemaining.TotalSeconds > 0)
		{
			if(timeRemaining.Days > 0)
			{
				day.text = ( timeRemaining.Days % 10).ToString() ;
				dayTens.text = Mathf.Floor(timeRemaining.Days/10).ToString();
				hour.text = (timeRemaining.Hours % 10).ToString();
				hourTens.text = Mathf.Floor(timeRemaining.Hours / 10).ToString();
				minute.text = (timeRemaining.Minutes % 10).ToString();
				minuteTens.text = Mathf.Floor(timeRemaining.Minutes / 10).ToString();

				//d h m
				dIndicator.text = "d";
				hIndicator.text = "h";
				mIndicator.text = "m";
			}
			else
			{
				day.text = (timeRemaining.Hours % 10).ToString();
				dayTens.text = Mathf.Floor(timeRemaining.Hours / 10).ToString();
				hour.text = (timeRemaining.Minutes % 10).ToString();
				hourTens.text = Mathf.Floor(timeRemaining.Minutes / 10).ToString();
				minute.text = (timeRemaining.Seconds % 10).ToString();
				minuteTens.text = Mathf.Floor(timeRemaining.Seconds / 10).ToString();

				//h m s
				dIndicator.text = "h";
				hIndicator.text = "m";
				mIndicator.text = "s";
			}
		}
		else
		{
			day.text = "0";
			dayTens.text = "0";
			hour.text = "0";
			hourTens.text = "0";
			minute.text = "0";
			minuteTens.text = "0";
			// The flag makes this run once per expiry: buttons are hidden and the back button is
			// locked until the show-gem animation reports its end.
			if(!isGemAvailable)
			{
				isGemAvailable = true;
				animationManager.OnShowGemEnd += HandleGemShowEnd;
				HideButtons();
				SetBackButtonActive(false);
			}
		}
	}

	void HandleGemShowEnd ()
	{
		// Unlocks the back button and lays the buttons out for the ready gem.
		SetBackButtonActive(true);
		animationManager.OnShowGemEnd -= HandleGemShowEnd;
		RefreshButtonState ();
	}

	private void HideButtons()
	{
		//Hide all buttons
		upgradeBtn.gameObject.SetActive(false);
		UnderMachineTextParent.gameObject.SetActive(false);
		laterBtn.gameObject.SetActive(false);
		collectBtn.gameObject.SetActive(false);
		laterCenteredButton.gameObject.SetActive (false);
	}

	private void RefreshButtonState()
	{
		//Update buttons
		
		//If the gem isn't ready yet
		if (lastGemCollectTime.Add(SecondsBetweenGemClaims).Subtract(DateTime.UtcNow).TotalSeconds > 1)
		{
			//Setup upgrade buttons
			if (upgradeCost > 0)
			{
				//Load upgrade specific data
				TimeSpan nextSecondsBetweenGemClaims = new TimeSpan(0, 0, SettingsData.GetDefaultInt("GemMachineNextGemSecondsForLevel" + (machineLevel + 1), 25200));
				int nextGemReward = SettingsData.GetDefaultInt("GemMachineRewardForLevel" + (machineLevel + 1), 1);
				string timeText, gemRewardText = nextGemReward + " gem";
				
				//This string will be some form of the following based on input from server: "Upgrade your machine and get {0} every {1}" 
				string underMachineText = SettingsData.GetDefault("gem_machine_upgade_text", "Upgrade your machine{linebreak}and get {0} every {1}").Replace("{linebreak}","\n");
				// Only whole days or whole hours are named: 25200 s gives "7 hours", 86400 s gives
				// "day", and 172800 s gives "2 days"; leftover minutes are dropped.
				if(nextSecondsBetweenGemClaims.Days > 1)
				{
					timeText = nextSecondsBetweenGemClaims.Days + " days";
				}
				else if (nextSecondsBetweenGemClaims.Days == 1)
				{
					timeText = "day";
				}
				else
				{
					timeText = nextSecondsBetweenGemClaims.Hours + " hours";
				}

				if(nextGemReward > 1)
				{
					gemRewardText += "s";
				}

				underMachineText = string.Format(underMachineText, gemRewardText, timeText);
				UnderMachineTextParent.text = underMachineText;
				UnderMachineTextChild.text = underMachineText;
				
				//Set the upgrade cost text
				UpgradeCostTextParent.text = upgradeCost + "";
				UpgradeCostTextChild.text = upgradeCost + "";
				
				//Show the buttons
				UnderMachineTextParent.gameObject.SetActive(true);
				upgradeBtn.gameObject.SetActive(true);
				laterCenteredButton.gameObject.SetActive (false);
				laterBtn.gameObject.SetActive(true);
			}
			//GemMachine is maxed ou, show encouraging message
			else
			{
				string noUpgradeText = SettingsData.GetDefault("gem_machine_no_upgrade_text", "Your machine is complete!{linebreak}more upgrades in the future").Replace("{linebreak}","\n");
				UnderMachineTextParent.text = noUpgradeText;
				UnderMachineTextChild.text = noUpgradeText;
				//Show the buttons
				UnderMachineTextParent.gameObject.SetActive(true);
				upgradeBtn.gameObject.SetActive(false);
				laterBtn.gameObject.SetActive(false);
				laterCenteredButton.gameObject.SetActive(true);
				
			}

			//Setup board text for GemMachibe
			BoardText.scale = Vector3.one;
			// The remote template takes the gem count as {0}; e.g. a reward of 2 shows "2 GEMS
			// IN".
			string boardText = SettingsData.GetDefault("GemMachineBoardText" ,"{0} IN");
			string gemString = gemReward + " GEM";

			if (gemReward > 1)
			{
				gemString += "S";
			}

			BoardText.text = string.Format(boardText,gemString);
			collectBtn.gameObject.SetActive(false);
		}
		//Gem is ready to collect
		else //Buttons for when the gem is ready
		{
			//Load gems between claims without considering upgrades
			int gemReward = SettingsData.GetDefaultInt("GemMachineRewardForLevel" + machineLevel, 1);
			string timeText, gemRewardText = gemReward + " gem";
			
			//This string will be some form of the following based on input from server: "Great! your machine will make {0} every {1}" 
			string underMachineText = SettingsData.GetDefault("gem_machine_showing_gem_text", "Great!{linebreak}your machine will make {0} every {1}").Replace("{linebreak}","\n");
			if(secondsBetweenGemClaims.Days > 1)
			{
				timeText = secondsBetweenGemClaims.Days + " days";
			}
			else if (secondsBetweenGemClaims.Days == 1)
			{
				timeText = "day";
			}
			else
			{
				timeText = secondsBetweenGemClaims.Hours + " hours";
			}
			
			if(gemReward > 1)
			{
				gemRewardText += "s";
			}
			
			underMachineText = string.Format(underMachineText, gemRewardText, timeText);
			
			//Setup board text for GemMachibe
			BoardText.scale = new Vector3(0.8f,0.8f,1);
			BoardText.text = SettingsData.GetDefault("GemMachineBoardCollectText" ,"CONGRATULATIONS!");
			UnderMachineTextParent.text = underMachineText;
			UnderMachineTextChild.text = underMachineText;
			UnderMachineTextParent.gameObject.SetActive(true);
			collectBtn.gameObject.SetActive(true);
			laterBtn.gameObject.SetActive(false);
			upgradeBtn.gameObject.SetActive(false);
		}
	}

	public void StoreTime()
	{
		// Before the tutorial is seen, the server event is reset straight away. Otherwise the
		// server's elapsed time is checked first, and the event is reset only if the interval has
		// really passed.
		if(!GemMachineMapButton.seenTutorial)
		{
			Singleton<PengiClient>.Instance.ResetTimedEvent("GemMachineCollect", onSuccessfulStoreTime, true, true);
		}
		else
		{
			Singleton<PengiClient>.Instance.GetServerTime("GemMachineCollect", onSuccessfulTimeVerify, true);
		}
	}

	private void onSuccessfulTimeVerify(bool isSuccess, double first, double now, bool complete)
	{
		if(!isSuccess)
		{
			return;
		}
		else
		{
			TimeSpan sinceClaim = Utils.UnixTimeStampToDateTime(now) - Utils.UnixTimeStampToDateTime(first);

			// With a 25200 s interval, an elapsed time of 26000 s resets the event, while 20000 s
			// does not. In that case a discrepancy is logged, no success flag is set, and
			// HandleGemCollected reports a timeout.
			if(!complete || sinceClaim.TotalSeconds >= secondsBetweenGemClaims.TotalSeconds)
			{
				Singleton<PengiClient>.Instance.ResetTimedEvent("GemMachineCollect", onSuccessfulStoreTime, true, false);
			}

			if(complete && sinceClaim.TotalSeconds < secondsBetweenGemClaims.TotalSeconds)
			{
				Singleton<AnalyticsManager>.Instance.Track("gem_machine_collect_time_discrepancy");
			}
		}
	}

	private void onSuccessfulStoreTime(bool isSuccess, double first, double now, bool complete)
	{
		if (isSuccess)
		{
			// The device's UTC time is stored as the new collect time once the server confirms the
			// reset.
			UserData.SetValue("GemMachineLastCollectTime", System.DateTime.UtcNow.ToString() );
			lastGemCollectTime = System.DateTime.UtcNow;
			GemCollectTimeStoredSuccessfuly = true;
		}
	}

	private void SendAnalyticsUpgrade()
	{
		Dictionary<string, string> analyticsParams = new Dictionary<string, string>
		{
			{"upgrade_to_level", (machineLevel + 1).ToString()},
			{"cost", UpgradeCost.ToString()}
		};

		Singleton<AnalyticsManager>.Instance.Track("gem_machine_upgrade", analyticsParams);
	}

	private void SendAnalyticsCollect()
	{
		// The reward comes from the static value for the current level.
		Dictionary<string, string> analyticsParams = new Dictionary<string, string>
		{
			{"amount", GemReward.ToString()}
		};
		
		Singleton<AnalyticsManager>.Instance.Track("gem_machine_collect", analyticsParams);
	}

	#endregion
}
