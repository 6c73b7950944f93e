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
		public string screen;
	}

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
				string screen = rule.screen;
				HandleActionSynced(done => ShowScreen(screen, done));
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
			if (context == null || !context.TryGetValue(condition.Key, out value) || Convert.ToString(value, CultureInfo.InvariantCulture) != Convert.ToString(condition.Value, CultureInfo.InvariantCulture)) {
				return false;
			}
		}
		return true;
	}

	private static void ShowScreen(string screen, Action onComplete) {
		Action<string> closed = null;
		closed = screenId => {
			if (screenId == screen) {
				UIManager.ScreenClosed -= closed;
				onComplete();
			}
		};
		UIManager.ScreenClosed += closed;
		Application.LoadLevelAdditive(screen);
	}
}
