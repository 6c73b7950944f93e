/*
 * Runs the level-failed popup that ShowPopUp loads: it shows the level number and offers retry,
 * which restarts the level, and map, which loads the map; the back button acts as map.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelFailedController : MonoBehaviour
{
	private const string ScreenID = "";

	public tk2dTextMesh MessageTextMesh;
	public tk2dTextMesh LevelTextMesh;
	public GameObject ButtonMap;
	public GameObject ButtonRetry;
	
	private void Start()
	{
	    UIManager.PushScreen(ScreenID, false);
		LevelTextMesh.text = string.Format("Level {0}", GameManager.Instance.CurrentLevel);
        // Commit pushes the changed text to the tk2d mesh.
        LevelTextMesh.Commit();
	    // Level 0 gets no map button, which leaves retry as the only button.
	    if (GameManager.Instance.CurrentLevel == 0)
	    {
	        ButtonMap.SetActive(false);
	    }
	    else
	    {
	        ButtonMap.SetActive(true);
	    }
	}

	private void OnEnable()
	{
		ButtonMap.GetComponent<MAButton>().OnClicked += HandleOnMapClicked;
		ButtonRetry.GetComponent<MAButton>().OnClicked += HandleOnRetryClicked;
		AppHelper.OnBackPressed += HandleOnBackPressed;
	}

	private void OnDisable()
	{
	    // The null checks cover the buttons being destroyed before this component is disabled.
	    if (ButtonMap != null)
	    {
	        ButtonMap.GetComponent<MAButton>().OnClicked -= HandleOnMapClicked;
	    }
	    if (ButtonRetry != null)
	    {
	        ButtonRetry.GetComponent<MAButton>().OnClicked -= HandleOnRetryClicked;
	    }

		AppHelper.OnBackPressed -= HandleOnBackPressed;
	}

	private void HandleOnBackPressed()
	{
		HandleOnMapClicked(null);
	}

	private void HandleOnRetryClicked(GameObject gameObject)
	{
		var paramsDictionary = new Dictionary<string, string>
		{
			{"screen", "failure"}
		};
		AnalyticsManager.Instance.Track("retry_tapped", paramsDictionary);
		GameManager.Instance.RestartLevel();
	}

	private void HandleOnMapClicked(GameObject gameObject)
	{
		GameManager.Instance.LoadMap("level_failed");
	}

	public static void ShowPopUp()
	{
		// Loads the popup's scene asynchronously, so it appears after this call returns.
		Application.LoadLevelAdditiveAsync("LevelFailed");
	}
}
