// Stand-in for the player record of Stan's Assets' GooglePlayManager (headless; not the real thing).
public class GP_Player
{
    public string playerId { get; set; } = string.Empty;

    public string name { get; set; } = string.Empty;
}
