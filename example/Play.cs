using System.Linq;
using System.Text;
using UnityEngine;

public static class Play
{
    const float Limit = 60f;

    public static bool InProgress
    {
        get
        {
            GameManager.PlayState state = Singleton<GameManager>.Instance.CurLevelState;
            return state == GameManager.PlayState.Playing || state == GameManager.PlayState.Paused;
        }
    }

    public static void UntilPlaying()
    {
        for (float t = 0; t < Limit && Singleton<GameManager>.Instance.CurLevelState != GameManager.PlayState.Playing; t += Time.fixedDeltaTime)
        {
            Host.Frame();
        }
    }

    public static void Shoot(Vector2 aim)
    {
        Host.SetMouseWorld(aim);
        Host.Run(0.6f);
        Click(aim);
        UntilTurnEnds();
    }

    public static void Click(Vector2 point)
    {
        Host.SetMouseWorld(point);
        Host.SetMouseButton(0, true);
        Host.Frame();
        Host.SetMouseButton(0, false);
        Host.Frame();
    }

    public static void UntilTurnEnds()
    {
        for (float t = 0; t < Limit && Ball.IsActive; t += Time.fixedDeltaTime)
        {
            Host.Frame();
        }
        Host.Run(2.5f);
    }

    public static void UntilEnded()
    {
        for (float t = 0; t < Limit && (InProgress || Singleton<GameManager>.Instance.CurLevelState == GameManager.PlayState.BonusTime || Singleton<GameManager>.Instance.CurLevelState == GameManager.PlayState.Success); t += Time.fixedDeltaTime)
        {
            Host.Frame();
        }
    }

    public static MAButton[] Buttons()
    {
        return Object.FindObjectsOfType<MAButton>().Where(b => b.Enabled && b.GetComponent<BoxCollider>() != null && b.GetComponent<BoxCollider>().enabled).OrderBy(b => b.transform.position.z).ToArray();
    }

    public static bool ClickButton(string name)
    {
        MAButton button = Buttons().FirstOrDefault(b => b.name == name);
        if (button == null)
        {
            return false;
        }
        Click(button.transform.position);
        return true;
    }

    public static string Describe()
    {
        StringBuilder text = new StringBuilder();
        text.AppendFormat("Scene {0}, top screen {1}", Application.loadedLevelName, UIManager.TopScreen);
        foreach (var screen in Buttons().GroupBy(b => ScreenOf(b.transform).name))
        {
            text.AppendFormat("\n  {0}: {1}", screen.Key, string.Join(" ", screen.Select(b => b.name)));
        }
        GameManager game = Singleton<GameManager>.Instance;
        if (Application.loadedLevelName == Scenes.Game)
        {
            text.AppendFormat("\n  Level {0} ({1}): balls left {2}, score {3}, red pegs left {4}", game.CurrentLevel, game.CurLevelState, game.NumberOfBalls, game.LevelScore, Pinn.NumberOfCompletePegs);
        }
        InboxOutboxItem[] items = Object.FindObjectsOfType<InboxOutboxItem>();
        if (items.Length > 0)
        {
            text.AppendFormat("\n  Listed: {0}", string.Join(", ", items.Select(i => i.FriendName.Replace("\n", " ") + (i.Selected ? " (selected)" : string.Empty))));
        }
        if (SocialManager.IsLoggedIn)
        {
            text.AppendFormat("\n  Facebook: {0}; friends {1}", Singleton<SocialManager>.Instance.UserName, string.Join(", ", FriendsDataHelper.Instance.GetPlayerFriends(f => true).Select(f => f.Name + " at level " + f.LastLevel)));
        }
        if (Singleton<SocialManager>.Instance.IsLoggedInGooglePlayGames())
        {
            text.AppendFormat("\n  Google Play: achievements unlocked {0}; scores {1}", string.Join(", ", GooglePlayManager.instance.achievements.Where(a => a.Value.state == GP_AchievementState.STATE_UNLOCKED).Select(a => a.Key).DefaultIfEmpty("none")), string.Join(", ", Host.GooglePlayScores.Select(s => s.Key + " " + s.Value).DefaultIfEmpty("none")));
        }
        text.AppendFormat("\n  Lives {0}, gems {1}, last level open {2}", Singleton<UserData>.Instance.Lives, Singleton<UserData>.Instance.Gems, game.LastLevel);
        return text.ToString();
    }

    static Transform ScreenOf(Transform transform)
    {
        while (transform.parent != null && transform.parent.GetComponent<Camera>() == null)
        {
            transform = transform.parent;
        }
        return transform;
    }
}
