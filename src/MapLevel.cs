using UnityEngine;

public class MapLevel : MonoBehaviour
{
	private const string LevelStarsKey = "LevelStars";

	public int Level;
	public tk2dTextMesh LevelText;
	public GameObject LockObject;
	public GameObject[] Stars;

	private MAButton button;

	void Awake()
	{
		button = GetComponent<MAButton>();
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
	}

	void OnEnable()
	{
		button.OnClicked += HandleOnClicked;
	}

	void OnDisable()
	{
		button.OnClicked -= HandleOnClicked;
	}

	void HandleOnClicked(GameObject sender)
	{
		PreLevelScreenController.ShowPop(Level);
	}
}
