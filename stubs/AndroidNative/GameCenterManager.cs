// Stand-in for Stan's Assets' GameCenterManager: there is no Game Center here (headless; not the real thing).
using UnityEngine;

public static class GameCenterManager
{
    static EventDispatcher current;

    public static EventDispatcher dispatcher
    {
        get
        {
            if (current == null)
            {
                current = new GameObject("GameCenterManager").AddComponent<EventDispatcher>();
                Object.DontDestroyOnLoad(current);
            }
            return current;
        }
    }

    public static void registerAchievement(string achievementId)
    {
    }

    public static void reportScore(long score, string leaderboardId)
    {
    }
}
