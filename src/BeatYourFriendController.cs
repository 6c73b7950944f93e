using UnityEngine;

public class BeatYourFriendController : MonoBehaviour
{
	public static bool IsFriendPassed(int level, int newScore, int oldScore)
	{
		foreach (ScoresDataHelper.ScoreDetails friendScore in ScoresDataHelper.Instance.GetFriendScores(level))
		{
			if (friendScore.Score > oldScore && friendScore.Score < newScore)
			{
				return true;
			}
		}
		return false;
	}
}
