using UnityEngine;

public class MapLevel : MonoBehaviour
{
	private const string LevelStarsKey = "LevelStars";

	public int Level;
	public tk2dTextMesh LevelText;
	public GameObject LockObject;
	public GameObject[] Stars;

	private MAButton button;
	private MapFriendsController friends;

	void Awake()
	{
		button = GetComponent<MAButton>();
		friends = GetComponentInChildren<MapFriendsController>();
	}

	void Start()
	{
		bool open = Level <= Singleton<GameManager>.Instance.LastLevel;
		int stars = UserData.GetValueInt(LevelStarsKey + Level, 0);

		button.Enabled = open;
		LockObject.SetActive(!open);
		LevelText.text = Level.ToString();
		for (int i = 0; i < Stars.Length; i++)
		{
			Stars[i].SetActive(open && i < stars);
		}
		ShowFriends(true);
	}

	void OnEnable()
	{
		button.OnClicked += HandleOnClicked;
		ScoresDataHelper.OnScoresUpdate += ShowFriends;
		SocialManager.OnFacebookLogin += ShowFriends;
	}

	void OnDisable()
	{
		button.OnClicked -= HandleOnClicked;
		ScoresDataHelper.OnScoresUpdate -= ShowFriends;
		SocialManager.OnFacebookLogin -= ShowFriends;
	}

	void ShowFriends(bool isSuccess)
	{
		if (friends == null)
		{
			return;
		}
		friends.ClearProfiles();
		friends.SetLevel(Level);
		if (!SocialManager.IsLoggedIn)
		{
			return;
		}
		if (Level == Singleton<GameManager>.Instance.LastLevel)
		{
			GameObject me = friends.AddSelfProfile(null);
			Singleton<SocialManager>.Instance.GetImage(Singleton<SocialManager>.Instance.UserFbId, (sprite, data) => friends.UpdateImage(me, sprite));
		}
		friends.UpdateFriendImages();
	}

	void HandleOnClicked(GameObject sender)
	{
		PreLevelScreenController.ShowPop(Level);
	}
}
