// Stand-in for Stan's Assets' GP_QuestResult (headless; not the real thing).
public class GP_QuestResult : GooglePlayResult
{
    public string questId { get; set; }

    public GP_Quest quest { get; set; }
}
