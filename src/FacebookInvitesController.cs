using UnityEngine;

public class FacebookInvitesController : MonoBehaviour
{
	private const string ScreenID = "FacebookInvites";

	public GameObject ScreenHolder;
	public MAButton CloseButton;
	public InboxPopup Inbox;

	private System.Action onCompleteAction;

	private static System.Action onComplete;

	private void Awake()
	{
		Inbox.Type = InboxPopup.MessageWindowType.InviteFriends;
		this.onCompleteAction = onComplete;
	}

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

	private void Start()
	{
		UIManager.PushScreen(ScreenID, false);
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

		if (this.onCompleteAction != null)
			this.onCompleteAction();
	}

	public static void ShowPop(string source, System.Action onComplete = null)
	{
		if (UIManager.TopScreen.Equals(ScreenID))
		{
			return;
		}

		FacebookInvitesController.onComplete = onComplete;
		InboxPopup.CurrentScreenSource = source;
		Application.LoadLevelAdditive(ScreenID);
	}
}
