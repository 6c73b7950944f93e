// Stand-in for Stan's Assets' GP_GamesResult (headless; not the real thing).
public class GP_GamesResult : GooglePlayResult
{
    public string achievementId { get; set; }

    public GP_GamesStatusCodes response { get; set; }
}
