using System;
using System.Collections.Generic;

public class ScoresDataHelper {
	public class ScoreDetails {
		public FacebookUser User;
		public int Score;

		public ScoreDetails(FacebookUser user, int score) {
			User = user;
			Score = score;
		}
	}

	private static readonly ScoresDataHelper instance = new ScoresDataHelper();

	public static event Action<bool> OnScoresUpdate;

	public static ScoresDataHelper Instance {
		get { return instance; }
	}

	public void ScoresUpdated(bool isSuccess) {
		if (OnScoresUpdate != null) {
			OnScoresUpdate(isSuccess);
		}
	}

	public int GetPlayerScore(int level) {
		return UserData.GetValueInt("LevelScore" + level, 0);
	}

	public List<ScoreDetails> GetFriendScores(int level) {
		List<ScoreDetails> scores = new List<ScoreDetails>();
		foreach (FacebookUser friend in FriendsDataHelper.Instance.GetPlayerFriends(user => user.GetScore(level) > 0)) {
			scores.Add(new ScoreDetails(friend, friend.GetScore(level)));
		}
		scores.Sort((a, b) => b.Score.CompareTo(a.Score));
		return scores;
	}

	public List<ScoreDetails> GetScoresInLevel(int level) {
		List<ScoreDetails> scores = GetFriendScores(level);
		SocialManager socialManager = Singleton<SocialManager>.Instance;
		scores.Add(new ScoreDetails(new FacebookUser(socialManager.UserFbId, socialManager.UserName), GetPlayerScore(level)));
		scores.Sort((a, b) => b.Score.CompareTo(a.Score));
		return scores;
	}

	public List<FacebookUser> GetFriendsOnLevel(int level) {
		return FriendsDataHelper.Instance.GetPlayerFriends(user => user.LastLevel == level);
	}
}
