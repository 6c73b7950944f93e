// Stand-in for the game's own servers, seen through their client (PengiClient, also called QuavilixClient): not the real thing; no server is reached, it answers from local state on this machine.
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using UnityEngine;

public class PengiClient : Singleton<PengiClient> {
	public const string ServerUrl = "https://server.example/pengi";

	public delegate void ResponseHandler(bool isSuccess, string responseJSON);

	public delegate void ServerTimeHandler(bool isSuccess, double first, double now, bool complete);

	private readonly Dictionary<int, int> playerScores = new Dictionary<int, int>();
	private readonly List<FacebookUser> friends = new List<FacebookUser>();

	public void UpdateFBToken(string accessToken, ResponseHandler handler) {
		Debug.Log("PengiClient: no Facebook behind this stand-in, the token cannot be verified");
		if (handler != null) {
			handler(false, null);
		}
	}

	public void GetFriendsData(bool throwErrors) {
		UserData.SetValue("friends_data", JsonConvert.SerializeObject(friends));
		UserData.SetValue("fb_friends_num", friends.Count, true);
		ScoresDataHelper.Instance.ScoresUpdated(true);
	}

	public void UpdatePlayerScores() {
		int lastLevel = UserData.GetValueInt("LastOpenLevel", 1);
		for (int level = 1; level <= lastLevel; level++) {
			int score = ScoresDataHelper.Instance.GetPlayerScore(level);
			if (score > 0) {
				playerScores[level] = score;
			}
		}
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
