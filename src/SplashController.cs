using UnityEngine;

public class SplashController : MonoBehaviour
{
	public MALog Log;

	void Start()
	{
		if (Singleton<MALog>.Instance == Log)
		{
			DontDestroyOnLoad(Log.gameObject);
		}
		else
		{
			Destroy(Log.gameObject);
		}

		Singleton<SocialManager>.Instance.Init();
		if (Application.platform == RuntimePlatform.Android)
		{
			Singleton<SocialManager>.Instance.InitGooglePlayGames();
		}

		if (UserData.GetValueBool("GrantGems", true))
		{
			Singleton<UserData>.Instance.GrantInitialGems();
		}
		Singleton<GameManager>.Instance.LoadMap("splash");
	}
}
