// Stand-in for Stan's Assets' GooglePlayManager: records the achievements unlocked and the scores submitted, among the achievements the host declared (Host.DeclareGooglePlayGame) (headless; not the real thing).
using System.Collections.Generic;

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    internal static readonly List<string> declared = new List<string>();
    internal static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

    public Dictionary<string, GP_Achievement> achievements { get; } = new Dictionary<string, GP_Achievement>();

    public GP_Player player { get; set; } = new GP_Player { playerId = "g-player", name = "Google Player" };

    internal void Connect()
    {
        foreach (string id in declared)
        {
            if (!achievements.ContainsKey(id))
            {
                achievements[id] = new GP_Achievement { name = id, state = GP_AchievementState.STATE_REVEALED };
            }
        }
    }

    public void showAchievementsUI()
    {
    }

    public void showLeaderBoard(string leaderboardName)
    {
    }

    public void reportAchievementById(string achievementId)
    {
        if (!achievements.ContainsKey(achievementId))
        {
            return;
        }
        achievements[achievementId].state = GP_AchievementState.STATE_UNLOCKED;
        dispatch("achievement_updated", new GP_GamesResult { achievementId = achievementId, response = GP_GamesStatusCodes.STATUS_OK });
    }

    public void submitScore(string leaderboardName, long score)
    {
        scores[leaderboardName] = score;
    }

    public void loadAchievements()
    {
    }
}
