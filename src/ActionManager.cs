using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using UnityEngine;

public class ActionManager : Singleton<ActionManager> {
	private const string RulesPath = "Data/ActionRules";

	private class Rule {
		public string trigger;
		public Dictionary<string, object> conditions;
		public Dictionary<string, object> parameters;
	}

	private static readonly Dictionary<string, Action<string, Dictionary<string, object>, Action>> entryPoints = new Dictionary<string, Action<string, Dictionary<string, object>, Action>> {
		{ "RateUs", (source, parameters, onComplete) => RateUsController.Show(source, onComplete) },
		{ "LikeUs", (source, parameters, onComplete) => LikeUsController.Show(source, onComplete) },
		{ "AllowPushNotifications", (source, parameters, onComplete) => AllowPushNotificationsController.Show(onComplete) },
		{ "AllowPushNotificationsNative", (source, parameters, onComplete) => AllowPushNotificationsNativeController.Show(parameters, onComplete) },
		{ "StuckInLevelDialog", (source, parameters, onComplete) => StuckInLevelDialogController.Show(parameters, onComplete) },
		{ "ReDeal", (source, parameters, onComplete) => ReDealController.Show(source, parameters, onComplete) },
		{ "OneTimePromotion", (source, parameters, onComplete) => OneTimePromotionController.Show(source, parameters, onComplete) },
		{ "StarMasterDialog", (source, parameters, onComplete) => StarMasterDialogController.Show(parameters, onComplete) },
		{ "CleanerDialog", (source, parameters, onComplete) => CleanerDialogController.Show(parameters, onComplete) },
		{ "ShareDialog", (source, parameters, onComplete) => ShareDialogController.Show(parameters, onComplete) },
		{ "LoginRequest", (source, parameters, onComplete) => LoginRequestController.ShowPop(onComplete) },
		{ "SonySelectDialog", (source, parameters, onComplete) => SonySelectDialogController.ShowPop(onComplete) },
		{ "GooglePlayDialog", (source, parameters, onComplete) => ShowScreen("GooglePlayDialog", GooglePlayDialogController.Show, onComplete) },
		{ "ShowCompletedQuests", (source, parameters, onComplete) => Singleton<SocialManager>.Instance.ShowCompletedQuests(onComplete) },
		{ "BoosterUnlock", (source, parameters, onComplete) => BoosterUnlockController.ShowPopUp(parameters["boosterName"].ToString(), Convert.ToBoolean(parameters["showUnlockTitle"]), onComplete) },
		{ "BuyBoostersGems", (source, parameters, onComplete) => BuyBoostersGemsController.ShowPopUp(source, parameters, onComplete) },
		{ "LimitedTimePromotion", (source, parameters, onComplete) => LimitedTimePromotionController.ShowPopUp(source, onComplete) },
		{ "SetLimitedTimeOffer", (source, parameters, onComplete) => Singleton<OffersManager>.Instance.SetLimitedTimeOffer(source, parameters, onComplete) },
		{ "EnableOfferWallButtonOnMap", (source, parameters, onComplete) => Singleton<OffersManager>.Instance.EnableOfferWallButtonOnMap(onComplete, parameters) },
		{ "EnableOfferWallButtonInStore", (source, parameters, onComplete) => Singleton<OffersManager>.Instance.EnableOfferWallButtonInStore(onComplete, parameters) },
		{ "FreeGemsDialog", (source, parameters, onComplete) => FreeGemsDialogController.Show(source, onComplete) },
		{ "InviteFriends", (source, parameters, onComplete) => InviteFriendsController.ShowControllerByBehaviour(source, parameters.ContainsKey("behaviour") ? parameters["behaviour"].ToString() : null, onComplete) },
		{ "UserDataSetter", (source, parameters, onComplete) => {
			UserDataSetter.Exectue(parameters);
			onComplete();
		} },
	};

	private List<Rule> rules;
	private readonly Queue<Action<Action>> actions = new Queue<Action<Action>>();
	private bool running;

	private List<Rule> Rules {
		get {
			if (rules == null) {
				TextAsset asset = Resources.Load<TextAsset>(RulesPath);
				if (asset != null) {
					rules = JsonConvert.DeserializeObject<List<Rule>>(asset.text);
				}
				if (rules == null) {
					Debug.LogError("ActionManager - no rules at Resources/" + RulesPath);
					rules = new List<Rule>();
				}
			}
			return rules;
		}
	}

	public void HandleActionSynced(Action<Action> action) {
		actions.Enqueue(action);
		if (!running) {
			RunNext();
		}
	}

	public void EvaluateRules(string trigger, Action onComplete = null, Dictionary<string, object> context = null) {
		foreach (Rule rule in Rules) {
			if (rule.trigger == trigger && Matches(rule, context)) {
				Dictionary<string, object> parameters = rule.parameters ?? new Dictionary<string, object>();
				HandleActionSynced(done => RunAction(trigger, parameters, done));
			}
		}
		if (onComplete != null) {
			HandleActionSynced(done => {
				onComplete();
				done();
			});
		}
	}

	private void RunNext() {
		if (actions.Count == 0) {
			running = false;
			return;
		}
		running = true;
		bool completed = false;
		actions.Dequeue()(() => {
			if (!completed) {
				completed = true;
				RunNext();
			}
		});
	}

	private static bool Matches(Rule rule, Dictionary<string, object> context) {
		if (rule.conditions == null) {
			return true;
		}
		foreach (KeyValuePair<string, object> condition in rule.conditions) {
			object value;
			if (context == null || !context.TryGetValue(condition.Key, out value)) {
				value = condition.Value is bool ? (object)UserData.GetValueBool(condition.Key) : UserData.GetValueInt(condition.Key);
			}
			if (Convert.ToString(value, CultureInfo.InvariantCulture) != Convert.ToString(condition.Value, CultureInfo.InvariantCulture)) {
				return false;
			}
		}
		return true;
	}

	private static void RunAction(string source, Dictionary<string, object> parameters, Action onComplete) {
		object actionName;
		Action<string, Dictionary<string, object>, Action> entryPoint;
		if (!parameters.TryGetValue("actionName", out actionName) || !entryPoints.TryGetValue(actionName.ToString(), out entryPoint)) {
			Debug.LogError("ActionManager - no action named " + actionName);
			onComplete();
			return;
		}
		entryPoint(source, parameters, onComplete);
	}

	private static void ShowScreen(string screen, Action show, Action onComplete) {
		Action<string> closed = null;
		closed = screenId => {
			if (screenId == screen) {
				UIManager.ScreenClosed -= closed;
				onComplete();
			}
		};
		UIManager.ScreenClosed += closed;
		show();
	}
}
