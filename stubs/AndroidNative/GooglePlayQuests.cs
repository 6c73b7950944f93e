// Stand-in for Stan's Assets' GooglePlayQuests: not connected, no quests (headless; not the real thing).
using System;
using System.Collections.Generic;

public class GooglePlayQuests : SA_Singleton<GooglePlayQuests>
{
    public event Action<GP_QuestResult> OnQuestsCompleted;

    public event Action<GooglePlayResult> OnQuestsLoaded;

    public void ShowQuests()
    {
    }

    public void LoadQuests(GP_QuestSortOrder sortOrder)
    {
    }

    public List<GP_Quest> GetQuestsByState(GP_QuestState state)
    {
        return new List<GP_Quest>();
    }
}
