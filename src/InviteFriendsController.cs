using System;
using UnityEngine;

public class InviteFriendsController : MonoBehaviour
{
	private const string ScreenID = "InviteFriendsDialog";

	private static Action onClosed;
	private static string source;

	public GameObject ScreenHolder;
	public MAButton CloseButton;
	public MAButton EmailButton;
	public MAButton SMSButton;
	public MAButton WhatsAppButton;
	public MAButton FacebookButton;

	void Start()
	{
		UIManager.PushScreen(ScreenID, false);
	}

	void OnEnable()
	{
		CloseButton.OnClicked += HandleOnCloseClicked;
		AppHelper.OnBackPressed += HandleOnBackPressed;
		if (EmailButton != null)
		{
			EmailButton.OnClicked += HandleOnEmailClicked;
		}
		if (SMSButton != null)
		{
			SMSButton.OnClicked += HandleOnSMSClicked;
		}
		if (WhatsAppButton != null)
		{
			WhatsAppButton.OnClicked += HandleOnWhatsAppClicked;
		}
		if (FacebookButton != null)
		{
			FacebookButton.OnClicked += HandleOnFacebookClicked;
		}
	}

	void OnDisable()
	{
		CloseButton.OnClicked -= HandleOnCloseClicked;
		AppHelper.OnBackPressed -= HandleOnBackPressed;
		if (EmailButton != null)
		{
			EmailButton.OnClicked -= HandleOnEmailClicked;
		}
		if (SMSButton != null)
		{
			SMSButton.OnClicked -= HandleOnSMSClicked;
		}
		if (WhatsAppButton != null)
		{
			WhatsAppButton.OnClicked -= HandleOnWhatsAppClicked;
		}
		if (FacebookButton != null)
		{
			FacebookButton.OnClicked -= HandleOnFacebookClicked;
		}
	}

	void HandleOnEmailClicked(GameObject gameObject)
	{
		EmailInviteHelper.InviteByEmail(source);
	}

	void HandleOnSMSClicked(GameObject gameObject)
	{
		SMSInviteHelper.InviteBySMS(source);
	}

	void HandleOnWhatsAppClicked(GameObject gameObject)
	{
		WhatsappInviteHelper.InviteByWhatsApp(source);
	}

	void HandleOnFacebookClicked(GameObject gameObject)
	{
		if (SocialManager.IsLoggedInVisual)
		{
			FacebookInviteHelper.InviteByFacebook(source, null);
			return;
		}

		Singleton<SocialManager>.Instance.Login(source, (isSuccess, onLoginDone) =>
		{
			if (onLoginDone != null)
			{
				onLoginDone();
			}
			if (isSuccess)
			{
				FacebookInviteHelper.InviteByFacebook(source, null);
			}
		});
	}

	void HandleOnBackPressed()
	{
		HandleOnCloseClicked(null);
	}

	void HandleOnCloseClicked(GameObject gameObject)
	{
		UIManager.PopScreen();
		ScreenHolder.SetActive(false);
		Destroy(ScreenHolder);

		Action closed = onClosed;
		onClosed = null;
		if (closed != null)
		{
			closed();
		}
	}

	public static void ShowControllerByBehaviour(string source, string behaviour, Action onComplete)
	{
		onClosed = onComplete;
		InviteFriendsController.source = source;
		Singleton<AnalyticsManager>.Instance.Track("invite_friends_show", new System.Collections.Generic.Dictionary<string, string> { { "source", source }, { "behaviour", behaviour ?? "default" } });
		Application.LoadLevelAdditive(string.IsNullOrEmpty(behaviour) ? ScreenID : behaviour);
	}
}
