// Stand-in for Stan's Assets' GooglePlayManager: not connected, nothing is sent (headless; not the real thing).
using System.Collections.Generic;

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    public Dictionary<string, GP_Achievement> achievements { get; } = new Dictionary<string, GP_Achievement>();

    public GP_Player player { get; set; } = new GP_Player();

    public void showAchievementsUI()
    {
    }

    public void showLeaderBoard(string leaderboardName)
    {
    }

    public void reportAchievementById(string achievementId)
    {
    }

    public void submitScore(string leaderboardName, long score)
    {
    }

    public void loadAchievements()
    {
    }
}
