// Stand-in for Stan's Assets' GP_QuestSortOrder (headless; not the real thing).
public enum GP_QuestSortOrder
{
    SORT_ORDER_ENDING_SOON_FIRST = 1
}
