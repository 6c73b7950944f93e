using System.Collections.Generic;
using UnityEngine;

public class EndGameBucketScore : MonoBehaviour {
	private static readonly List<EndGameBucketScore> buckets = new List<EndGameBucketScore>();

	public int BucketNumber = 1;
	public int Score = 500;
	public tk2dTextMesh ScoreTextMesh;

	void OnEnable() {
		buckets.Add(this);
		UpdateScore();
	}

	void OnDisable() {
		buckets.Remove(this);
	}

	public static void UpdateBucketScores() {
		foreach (EndGameBucketScore bucket in buckets) {
			bucket.UpdateScore();
		}
	}

	void UpdateScore() {
		Score = SettingsData.GetDefaultInt("end_game_bucket_" + BucketNumber + "_score", Score);
		if (ScoreTextMesh != null) {
			ScoreTextMesh.text = Score.ToString();
			ScoreTextMesh.Commit();
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.GetComponent<Ball>() != null && Singleton<GameManager>.Instance.CurLevelState == GameManager.PlayState.BonusTime) {
			Singleton<GameManager>.Instance.AddTurnScore(Score);
		}
	}
}
