/*
 * Opens the Facebook requests screen by loading its scene additively and passes the inbox type and
 * completion callback through static fields that the newly loaded instance copies in Awake.
 * ShowPop may instead send invite requests to the invites controller. Closing pops the UI screen
 * stack, destroys the holder and then runs the callback.
 */
using UnityEngine;

public class FacebookRequestsController : MonoBehaviour 
{
	private const string ScreenID = "FacebookRequests";
	
	public GameObject ScreenHolder;
	public MAButton CloseButton;
	public InboxPopup Inbox;

	private System.Action onCompleteAction;
	
	private void OnEnable()
	{
		AppHelper.OnBackPressed += HandleOnBackPressed;
		CloseButton.OnClicked += HandleOnCloseClicked;
	}

	private void OnDisable()
	{
		AppHelper.OnBackPressed -= HandleOnBackPressed;
		CloseButton.OnClicked -= HandleOnCloseClicked;
	}

	private void Awake()
	{
		// Reads the statics that ShowPop set before loading the scene, so ShowPop has to run
		// first.
		Inbox.Type = messageType;
		this.onCompleteAction = onComplete;
	}

	private void Start () 
	{
		UIManager.PushScreen(ScreenID, false);
	}
	
	private void Update () 
	{
	}
	
	private void HandleOnBackPressed()
	{
		HandleOnCloseClicked(null);
	}
	
	private void HandleOnCloseClicked(GameObject gameObject)
	{
		UIManager.PopScreen();
		ScreenHolder.SetActive(false);
		Destroy(ScreenHolder);

		if(this.onCompleteAction != null)
			this.onCompleteAction();
	}

	private static InboxPopup.MessageWindowType messageType;
	private static System.Action onComplete;

	public static void ShowPop(InboxPopup.MessageWindowType messageType, string source, System.Action onComplete = null)
	{
		// Invites go to FacebookInvitesController only when the "invite_gives_reward" setting is
		// exactly 1; the default 0 keeps them here.
		if (messageType == InboxPopup.MessageWindowType.InviteFriends)
		{
			if (SettingsData.GetDefaultInt("invite_gives_reward", 0) == 1)
			{
				FacebookInvitesController.ShowPop(source, onComplete);
				return;
			}
		}

		// Skips a second load while this screen is already on top.
		if (UIManager.TopScreen.Equals(ScreenID))
		{
			return;
		}

		FacebookRequestsController.messageType = messageType;
		FacebookRequestsController.onComplete = onComplete;
		InboxPopup.CurrentScreenSource = source;
		Application.LoadLevelAdditive(ScreenID);
	}
}
