// Stand-in for Stan's Assets' GP_Quest (headless; not the real thing).
public class GP_Quest
{
    public string Name { get; set; }

    public GP_QuestState state { get; set; }
}
