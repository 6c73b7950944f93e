// Stand-in for Stan's Assets' GooglePlayQuests: the quests the host declared, accepted when loaded, completed when the host completes them (Host.CompleteGooglePlayQuest) (headless; not the real thing).
using System;
using System.Collections.Generic;
using System.Linq;

public class GooglePlayQuests : SA_Singleton<GooglePlayQuests>
{
    internal static readonly Dictionary<string, GP_Quest> quests = new Dictionary<string, GP_Quest>();

    public event Action<GP_QuestResult> OnQuestsCompleted;

    public event Action<GooglePlayResult> OnQuestsLoaded;

    internal void Complete(string questId)
    {
        GP_Quest quest = quests[questId];
        quests.Remove(questId);
        if (OnQuestsCompleted != null)
        {
            OnQuestsCompleted(new GP_QuestResult { questId = questId, quest = quest });
        }
    }

    public void ShowQuests()
    {
    }

    public void LoadQuests(GP_QuestSortOrder sortOrder)
    {
        foreach (GP_Quest quest in quests.Values)
        {
            quest.state = GP_QuestState.STATE_ACCEPTED;
        }
        if (OnQuestsLoaded != null)
        {
            OnQuestsLoaded(new GooglePlayResult());
        }
    }

    public List<GP_Quest> GetQuestsByState(GP_QuestState state)
    {
        return quests.Values.Where(q => q.state == state).ToList();
    }
}
