// Stand-in for the achievement record of Stan's Assets' GooglePlayManager (headless; not the real thing).
public class GP_Achievement
{
    public string name { get; set; }

    public GP_AchievementState state { get; set; }
}
