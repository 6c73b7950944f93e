/*
 * Debug button. When the MAButton on the same object raises OnClicked, TypeOfCheat picks the
 * action: add 20 gems, reset the game, open more levels, or show an inbox popup.
 */
using UnityEngine;

public class Cheat : MonoBehaviour 
{
    public enum CheatType { Coins, Gems, SendLife, Reset, PlusLevels, WorldUnlock };
    public CheatType TypeOfCheat;

    private MAButton button;

    private void OnEnable()
    {
        // The button is looked up again on each enable; without an MAButton nothing is subscribed,
        // and OnDisable skips the unsubscribe.
        button = GetComponent<MAButton>();
        if (button)
        {
            button.OnClicked += HandleOnButtonClicked;
        }
    }

    private void OnDisable()
    {
        if (button)
        {
            button.OnClicked -= HandleOnButtonClicked;
        }
    }
    
    private void HandleOnButtonClicked(GameObject gameObject)
    {
        switch (TypeOfCheat)
        {
            case CheatType.Coins:
                break;
            case CheatType.Gems:
                Singleton<UserData>.Instance.IncrementGems(20);
                break;
            case CheatType.SendLife:
                // SendLife and WorldUnlock both open a FacebookRequestsController popup and differ
                // only in message type and the string passed along.
                FacebookRequestsController.ShowPop(InboxPopup.MessageWindowType.InviteFriends, "none");
				break;
            case CheatType.Reset:
                AppHelper.ResetGame();
                break;
            case CheatType.PlusLevels:
                GameManager.Instance.CheatOpenMoreLevels();
                break;
            case CheatType.WorldUnlock:
                FacebookRequestsController.ShowPop(InboxPopup.MessageWindowType.RequestWorldUnlock, "wall_unlock");
                break;
        }
    }
}
