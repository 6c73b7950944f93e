// Stand-in for Stan's Assets' GP_AchievementState (headless; not the real thing).
public enum GP_AchievementState
{
    STATE_UNLOCKED = 0,
    STATE_REVEALED = 1,
    STATE_HIDDEN = 2
}
