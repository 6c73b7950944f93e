// Stand-in for Stan's Assets' GP_QuestState (headless; not the real thing).
public enum GP_QuestState
{
    STATE_ACCEPTED = 3
}
