/*
 * Tutorial overlay for clearing red pegs, kept only on levels from 1 up to a maximum read from
 * settings. It starts its Animator when the level starts. When ClickToDispose is set, TryPause can
 * halt the animation so it waits for a click or the Got It button. OnComplete raises Completed and
 * destroys the overlay. IsShowing mirrors the enabled state for other code.
 */
using UnityEngine;

public class ClearRedPegsController : MonoBehaviour 
{
	private const int ShowSquarePegLevel = 4;
	public static bool IsShowing = false;
	
	public AudioClip EnterSound;
	public AudioClip ExitSound;
	public event System.Action Completed;
	public GameObject RedSquarePeg;
	public GameObject MobileGraphics;
	public GameObject CanvasGraphics;
	public MAButton CanvasGotItBtn;
	public bool ClickToDispose;
	private bool acceptingInput;
	
	void Awake()
	{
		MobileGraphics.SetActive(true);
		// For example, level 3 hides the square peg and level 4 or above shows it. With the
		// default maximum of 15, levels 1 to 15 keep the overlay, while level 0 or levels 16 and
		// above destroy it.
		RedSquarePeg.SetActive(GameManager.Instance.CurrentLevel >= ShowSquarePegLevel);

		//Destroy me if I m not a surfacing level
		if (GameManager.Instance.CurrentLevel > SettingsData.GetDefaultInt("clear_red_pegs_tutorial_max_level", 15) || GameManager.Instance.CurrentLevel == 0)
			Destroy(this.gameObject);
	}
	
	void OnEnable ()
	{
		GameManager.OnLevelStarted += HandleOnLevelStarted;
		CanvasGotItBtn.OnClicked += GotItClicked;
		IsShowing = true;

	}

	void GotItClicked(GameObject gameObject)
	{
		// A click counts only after TryPause has halted the Animator; re-enabling it resumes the
		// animation.
		if(acceptingInput)
		{
			if(GameManager.Instance.CurrentLevel == 1)
			{
				AnalyticsManager.Instance.Track("canvas_tut_got_it");
			}
			this.GetComponent<Animator>().enabled = true;
		}
	}

	void HandleOnLevelStarted ()
	{
		this.GetComponent<Animator>().enabled = true;
		GameManager.Instance.PlayFx(EnterSound);
	}

	public void OnMouseDown()
	{
		if (acceptingInput)
		{
			this.GetComponent<Animator>().enabled = true;
		}
	}

	public void TryPause()
	{
		if (ClickToDispose)
		{
			this.GetComponent<Animator>().enabled = false;
			acceptingInput = true;
		}
	}

	public void StartExit()
	{
		GameManager.Instance.PlayFx(ExitSound);
	}
	
	void OnDisable ()
	{	
		IsShowing = false;
		GameManager.OnLevelStarted -= HandleOnLevelStarted;
		CanvasGotItBtn.OnClicked -= GotItClicked;
	}

	public void OnComplete()
	{
		if (Completed != null)
			Completed();
		
		Destroy(this.gameObject);
	}
}
