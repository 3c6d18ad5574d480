using UnityEngine;

public class GPGSReportingScript: MonoBehaviour {
	// The leaderboard that scores are posted to.
	public string leaderboardId;

	// Reports the achievement as fully done.
	public void reportAchivement (string achievementId) {
		Social.ReportProgress(achievementId, 100.0f, (bool success) => { });
	}

	public void reportScore (int score) {
		Social.ReportScore(score, leaderboardId, (bool success) => { });
	}
}
