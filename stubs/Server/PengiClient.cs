// Stand-in for the game's own servers, seen through their client: not the real thing; no server is reached, it answers from local state on this machine (the player's Facebook data and friends from the Facebook stand-in, the scores the game reported).
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class PengiClient : Singleton<PengiClient> {
	public const string ServerUrl = "https://server.example/pengi";

	public delegate void ResponseHandler(bool isSuccess, string responseJSON);

	public delegate void ServerTimeHandler(bool isSuccess, double first, double now, bool complete);

	private class Progress {
		public int Level;
		public Dictionary<int, int> Scores = new Dictionary<int, int>();
	}

	public void UpdateFBToken(string accessToken, ResponseHandler handler) {
		if (string.IsNullOrEmpty(accessToken) || accessToken != FB.AccessToken) {
			Debug.Log("PengiClient: the Facebook token cannot be verified");
			if (handler != null) {
				handler(false, null);
			}
			return;
		}
		FB.API("/me", Facebook.HttpMethod.GET, result => {
			if (!string.IsNullOrEmpty(result.Error)) {
				if (handler != null) {
					handler(false, null);
				}
				return;
			}
			JObject me = JObject.Parse(result.Text);
			string facebookId = (string)me["id"];
			string userId = UserData.GetValueStr("Server:FBUser:" + facebookId, null);
			if (string.IsNullOrEmpty(userId)) {
				userId = UserData.GetValueStr("UserID", null);
				if (string.IsNullOrEmpty(userId) || UserData.HasKey("Server:UserFB:" + userId)) {
					userId = "fb-" + facebookId;
				}
				UserData.SetValue("Server:FBUser:" + facebookId, userId);
				UserData.SetValue("Server:UserFB:" + userId, facebookId, true);
			}
			if (handler != null) {
				handler(true, JsonConvert.SerializeObject(new { code = "200", data = new { userId = userId, fbUserId = facebookId, fbData = me } }));
			}
		});
	}

	public void GetFriendsData(bool throwErrors) {
		FB.API("/me/friends", Facebook.HttpMethod.GET, result => {
			if (!string.IsNullOrEmpty(result.Error)) {
				ScoresDataHelper.Instance.ScoresUpdated(false);
				return;
			}
			List<FacebookUser> friends = new List<FacebookUser>();
			foreach (JToken friend in JObject.Parse(result.Text)["data"]) {
				FacebookUser user = new FacebookUser((string)friend["id"], (string)friend["name"]);
				Progress progress = friend.ToObject<Progress>();
				Progress reported = StoredProgress(user.FacebookId);
				user.LastLevel = Mathf.Max(progress.Level, reported.Level);
				user.Scores = progress.Scores;
				foreach (KeyValuePair<int, int> score in reported.Scores) {
					user.Scores[score.Key] = Mathf.Max(score.Value, user.GetScore(score.Key));
				}
				friends.Add(user);
			}
			UserData.SetValue("friends_data", JsonConvert.SerializeObject(friends));
			UserData.SetValue("fb_friends_num", friends.Count, true);
			ScoresDataHelper.Instance.ScoresUpdated(true);
		});
	}

	public void UpdatePlayerScores() {
		if (!FB.IsLoggedIn) {
			return;
		}
		Progress progress = new Progress { Level = UserData.GetValueInt("LastOpenLevel", 1) };
		for (int level = 1; level <= progress.Level; level++) {
			int score = ScoresDataHelper.Instance.GetPlayerScore(level);
			if (score > 0) {
				progress.Scores[level] = score;
			}
		}
		UserData.SetValue("Server:Progress:" + FB.UserId, JsonConvert.SerializeObject(progress), true);
	}

	private static Progress StoredProgress(string facebookId) {
		string json = UserData.GetValueStr("Server:Progress:" + facebookId, null);
		return string.IsNullOrEmpty(json) ? new Progress() : JsonConvert.DeserializeObject<Progress>(json);
	}

	public void GetInviteUrl(string userId, int gems, ResponseHandler handler) {
		string inviteUrl = string.Format("{0}/invite?uid={1}&gems={2}", ServerUrl, Uri.EscapeDataString(userId ?? string.Empty), gems);
		if (handler != null) {
			handler(true, JsonConvert.SerializeObject(new { code = "200", data = new { data = inviteUrl } }));
		}
	}

	public void ReportLog(string log, ResponseHandler handler) {
		Debug.Log("PengiClient log: " + log);
		if (handler != null) {
			handler(true, JsonConvert.SerializeObject(new { code = "200" }));
		}
	}

	public void GetServerTime(string eventName, ServerTimeHandler handler, bool throwErrors) {
		double now = Now();
		string first = UserData.GetValueStr(TimedEventKey(eventName), null);
		if (handler != null) {
			if (string.IsNullOrEmpty(first)) {
				handler(true, now, now, false);
			}
			else {
				handler(true, double.Parse(first, CultureInfo.InvariantCulture), now, true);
			}
		}
	}

	public void ResetTimedEvent(string eventName, ServerTimeHandler handler, bool throwErrors, bool firstTime) {
		double now = Now();
		UserData.SetValue(TimedEventKey(eventName), now.ToString("R", CultureInfo.InvariantCulture), true);
		if (handler != null) {
			handler(true, now, now, true);
		}
	}

	private static string TimedEventKey(string eventName) {
		return "Server:TimedEvent:" + eventName;
	}

	private static double Now() {
		return (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}
}
