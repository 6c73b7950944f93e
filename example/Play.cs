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
}
