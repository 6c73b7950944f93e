using System;
using System.Collections.Generic;
using Facebook;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class SocialRequestsManager : Singleton<SocialRequestsManager> {
	public enum RequestObject {
		Live,
		Ball,
		WorldUnlock
	}

	private class RequestData {
		public string action;
		public string item;
		public string data;
	}

	public static event Action OnRequestsUpdate;

	private List<SocialRequest> requests = new List<SocialRequest>();

	public List<SocialRequest> Requests {
		get { return requests; }
	}

	public void SendSendRequest(string source, RequestObject requestObject, string message, string[] to, Action<bool> onComplete, string data) {
		SendRequest(source, "send", requestObject, message, to, onComplete, data);
	}

	public void SendAskForRequest(string source, RequestObject requestObject, string message, string[] to, Action<bool> onComplete, string data) {
		SendRequest(source, "askfor", requestObject, message, to, onComplete, data);
	}

	public void SendWorldUnlock(string source, string worldName, string to, Action<bool> onComplete) {
		string message = string.Format(SocialManager.OutboxGiveWorldUnlockText, Singleton<SocialManager>.Instance.UserName);
		SendRequest(source, "send", RequestObject.WorldUnlock, message, new[] { to }, onComplete, worldName);
	}

	public void SendAskForWorldUnlock(string source, string worldName, string[] to, Action<bool> onComplete) {
		string message = string.Format(SocialManager.OutboxAskWorldUnlockText, Singleton<SocialManager>.Instance.UserName);
		SendRequest(source, "askfor", RequestObject.WorldUnlock, message, to, onComplete, worldName);
	}

	public void InviteFriends(string source, string message, string[] to, Action<bool> onComplete) {
		FBMoon.AppRequest(message, to, null, null, null, string.Empty, string.Empty, result => {
			bool isSuccess = SocialRequest.IsPossitiveResult(result);
			if (isSuccess) {
				Track("fb_invite_sent", source, "invite", to.Length);
			}
			if (onComplete != null) {
				onComplete(isSuccess);
			}
		});
	}

	public void FetchPendingRequests(Action<bool> onComplete) {
		FBMoon.API("/me/apprequests", HttpMethod.GET, result => {
			bool isSuccess = result != null && string.IsNullOrEmpty(result.Error);
			if (isSuccess) {
				requests = ParseRequests(result.Text);
				RequestsChanged();
			}
			if (onComplete != null) {
				onComplete(isSuccess);
			}
		});
	}

	public void DeleteRequest(SocialRequest request, Action<bool> onComplete = null) {
		DeleteRequest(request.Id, onComplete);
	}

	public void DeleteRequest(string requestId, Action<bool> onComplete = null) {
		FBMoon.API("/" + requestId, HttpMethod.DELETE, result => {
			bool isSuccess = result != null && string.IsNullOrEmpty(result.Error);
			if (isSuccess) {
				requests.RemoveAll(request => request.Id == requestId);
				RequestsChanged();
			}
			if (onComplete != null) {
				onComplete(isSuccess);
			}
		});
	}

	private void SendRequest(string source, string action, RequestObject requestObject, string message, string[] to, Action<bool> onComplete, string data) {
		string requestData = JsonConvert.SerializeObject(new RequestData { action = action, item = requestObject.ToString(), data = data });
		FBMoon.AppRequest(message, to, null, null, null, requestData, string.Empty, result => {
			bool isSuccess = SocialRequest.IsPossitiveResult(result);
			if (isSuccess) {
				Track("fb_request_sent", source, action + "_" + requestObject, to.Length);
			}
			if (onComplete != null) {
				onComplete(isSuccess);
			}
		});
	}

	private List<SocialRequest> ParseRequests(string json) {
		List<SocialRequest> parsed = new List<SocialRequest>();
		try {
			foreach (JToken request in JObject.Parse(json)["data"]) {
				RequestData requestData = JsonConvert.DeserializeObject<RequestData>((string)request["data"] ?? string.Empty);
				RequestObject requestObject;
				if (requestData == null || !Enum.TryParse(requestData.item, out requestObject)) {
					continue;
				}

				string senderId = (string)request.SelectToken("from.id");
				FacebookUser sender = FriendsDataHelper.Instance.GetFriend(senderId) ?? new FacebookUser(senderId, (string)request.SelectToken("from.name"));
				parsed.Add(new SocialRequest((string)request["id"], sender, requestObject, requestData.action, requestData.data ?? string.Empty));
			}
		}
		catch (Exception e) {
			Debug.Log("FetchPendingRequests - ERROR Parsing. Reason: " + e.Message);
		}
		return parsed;
	}

	private void RequestsChanged() {
		UserData.SetValue("inbox_items", requests.FindAll(request => request.ShowInInbox).Count, true);
		if (OnRequestsUpdate != null) {
			OnRequestsUpdate();
		}
	}

	private void Track(string eventName, string source, string type, int count) {
		Dictionary<string, string> parameters = new Dictionary<string, string> {
			{ "source", source },
			{ "type", type },
			{ "count", count.ToString() }
		};
		Singleton<AnalyticsManager>.Instance.Track(eventName, parameters);
	}
}
