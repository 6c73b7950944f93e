using System;
using System.Collections.Generic;
using UnityEngine;

public class FacebookUser {
	private static readonly TimeSpan ActionInterval = TimeSpan.FromDays(1);

	public string FacebookId;
	public string Name;
	public string ImageUrl;
	public bool IsInvitableFriend;
	public int LastLevel;
	public Dictionary<int, int> Scores = new Dictionary<int, int>();

	public FacebookUser() {
	}

	public FacebookUser(string facebookId, string name) {
		FacebookId = facebookId;
		Name = name;
	}

	public bool CanSendLife {
		get { return CanDo("SentLife"); }
	}

	public bool CanRequestLife {
		get { return CanDo("RequestedLife"); }
	}

	public bool CanRequestBalls {
		get { return CanDo("RequestedBalls"); }
	}

	public bool CanRequestWorldUnlock {
		get { return CanDo("RequestedWorldUnlock"); }
	}

	public bool CanInvite {
		get { return IsInvitableFriend && CanDo("Invited"); }
	}

	public void SentLife() {
		Did("SentLife");
	}

	public void SentBall() {
		Did("SentBall");
	}

	public void RequestedLife() {
		Did("RequestedLife");
	}

	public void RequestedBalls() {
		Did("RequestedBalls");
	}

	public void RequestedWorldUnlock() {
		Did("RequestedWorldUnlock");
	}

	public void SetInvited() {
		Did("Invited");
	}

	public int GetScore(int level) {
		int score;
		return Scores != null && Scores.TryGetValue(level, out score) ? score : 0;
	}

	public void GetProfilePicture(Action<Sprite, object> handler, object data, int width, int height) {
		Singleton<SocialManager>.Instance.GetImage(FacebookId, handler, data, width, height);
	}

	private string ActionKey(string action) {
		return string.Format("fb_{0}_{1}", action, FacebookId);
	}

	private bool CanDo(string action) {
		string lastTime = UserData.GetValueStr(ActionKey(action), null);
		if (string.IsNullOrEmpty(lastTime)) {
			return true;
		}
		return DateTime.UtcNow - DateTime.FromBinary(Convert.ToInt64(lastTime)) >= ActionInterval;
	}

	private void Did(string action) {
		UserData.SetValue(ActionKey(action), DateTime.UtcNow.ToBinary().ToString(), true);
	}
}
