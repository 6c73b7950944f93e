/*
 * Shows an end-of-turn score popup and a balls-left banner. A positive score change from
 * GameManager enables the object and stores the delta in a static field. DoScoreChangedAnim then
 * counts the turn score up, adds it to the level score and flashes the queued special labels. Once
 * animationFinished becomes true, Update hides the popup, clears the specials and, if no ball is
 * active, shows the banner. Shooting a ball resets animationFinished.
 */
using System.Collections;
using UnityEngine;

public class EndTurnScoreAnim : MonoBehaviour
{
	/// <summary>
	/// The banner appears only when fewer than this many balls remain, for example 3, 2 or 1.
	/// </summary>
	private const int SHOW_BALLS_LEFT_THRESHOLD = 4;

	public static EndTurnScoreAnim Instance;

	public bool animationFinished;

	public bool scoreGiven;

	public TextCounter TurnScoreTextCounter;

	public tk2dTextMesh LevelScoreTextMesh;

	public tk2dTextMesh BallsLeftTextMesh;

	public AudioClip BallsLeftSound;

	private int levelScore;

	public tk2dTextMesh[] SpecialsList;

	private int specialsCount;

	/// <summary>
	/// Static, so DoScoreChangedAnim can read the delta stored by DoScoreChanged; it is never
	/// reset, so a later call replays the last positive delta.
	/// </summary>
	private static int scoreAnimDelta;

	private Vector3 startScale = new Vector3(1f, 1f);

	private Vector3 endScale = new Vector3(1.4f, 1.4f);

	private void Awake()
	{
		AudioHelper.SetMuteState(GetComponent<AudioSource>(), !Singleton<GameManager>.Instance.IsFxOn());
		GameManager.OnScoreChanged += DoScoreChanged;
		GameManager.OnFxStateChanged += HandleFxStateChange;
		Canon.OnShootBall += HandleShootBall;
		Instance = this;
	}

	private void Start()
	{
		for (int i = 0; i < SpecialsList.Length; i++)
		{
			SpecialsList[i].gameObject.SetActive(false);
		}
		// Starts hidden; DoScoreChanged enables it again on a positive delta.
		base.gameObject.SetActive(false);
	}

	private IEnumerator DoBallsLeftAnim()
	{
		if (Singleton<GameManager>.Instance.NumberOfBalls == 1)
		{
			BallsLeftTextMesh.text = string.Format("Last Ball!", Singleton<GameManager>.Instance.NumberOfBalls);
		}
		else
		{
			BallsLeftTextMesh.text = string.Format("{0:n0} Balls Left!", Singleton<GameManager>.Instance.NumberOfBalls);
		}
		BallsLeftTextMesh.Commit();
		// Fade-in: f rises from 0 to 1 over about 0.6 s and drives both the alpha and a smoothstep
		// scale from 1 to 1.4.
		float f = 0f;
		while (f <= 1f)
		{
			f += Time.deltaTime / 0.6f;
			BallsLeftTextMesh.transform.localScale = Vector3.Lerp(startScale, endScale, Mathf.SmoothStep(0f, 1f, f));
			BallsLeftTextMesh.color = new Color(BallsLeftTextMesh.color.r, BallsLeftTextMesh.color.g, BallsLeftTextMesh.color.b, f);
			BallsLeftTextMesh.color2 = new Color(BallsLeftTextMesh.color2.r, BallsLeftTextMesh.color2.g, BallsLeftTextMesh.color2.b, f);
			BallsLeftTextMesh.Commit();
			yield return null;
		}
		yield return new WaitForSeconds(0.3f);
		f = 0f;
		while (f <= 1f)
		{
			f += Time.deltaTime / 0.3f;
			BallsLeftTextMesh.color = new Color(BallsLeftTextMesh.color.r, BallsLeftTextMesh.color.g, BallsLeftTextMesh.color.b, 1f - f);
			BallsLeftTextMesh.color2 = new Color(BallsLeftTextMesh.color2.r, BallsLeftTextMesh.color2.g, BallsLeftTextMesh.color2.b, 1f - f);
			BallsLeftTextMesh.Commit();
			yield return null;
		}
		BallsLeftTextMesh.gameObject.SetActive(false);
	}

	private void ShowBallsLeft()
	{
		if (Singleton<GameManager>.Instance.NumberOfBalls < SHOW_BALLS_LEFT_THRESHOLD && Singleton<GameManager>.Instance.CurLevelState == GameManager.PlayState.Playing)
		{
			BallsLeftTextMesh.gameObject.SetActive(true);
			// The coroutine is started on the text mesh component rather than on this behaviour.
			BallsLeftTextMesh.StartCoroutine(DoBallsLeftAnim());
		}
	}

	public void DoScoreChanged(int delta)
	{
		if (base.gameObject == null)
		{
			RelaseEvents();
		}
		// A zero or negative delta skips the popup and goes straight to the balls-left check.
		if (delta > 0)
		{
			animationFinished = false;
			base.gameObject.SetActive(true);
			scoreAnimDelta = delta;
		}
		else
		{
			ShowBallsLeft();
		}
	}

	public void DoScoreChangedAnim()
	{
		if (scoreAnimDelta > 0)
		{
			// levelScore accumulates across calls and is only written to the text while scoreGiven
			// is true.
			levelScore += scoreAnimDelta;
			TurnScoreTextCounter.CountTo(scoreAnimDelta, 1f);
			animationFinished = false;
			scoreGiven = false;
			base.gameObject.SetActive(true);
			StartCoroutine(ShowSpecials(0.1f, 1f));
		}
	}

	/// <summary>
	/// With (0.1, 1) and three specials, the labels appear at 0.1, 0.2 and 0.3 s; then a further
	/// 0.9 s passes after 0.4 s, so all hide at about 1.3 s.
	/// </summary>
	private IEnumerator ShowSpecials(float timeStep, float time)
	{
		float totalTime = timeStep;
		yield return new WaitForSeconds(timeStep);
		for (int i = 0; i < specialsCount; i++)
		{
			SpecialsList[i].gameObject.SetActive(true);
			totalTime += timeStep;
			yield return new WaitForSeconds(timeStep);
		}
		yield return new WaitForSeconds(time - timeStep);
		for (int i = 0; i < specialsCount; i++)
		{
			SpecialsList[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Fills the first empty label. A name already shown stops the search without adding it, and
	/// calls are ignored once every slot is used.
	/// </summary>
	public void AddSpecial(string specialName, Color specialColor)
	{
		if (specialsCount >= SpecialsList.Length)
		{
			return;
		}
		for (int i = 0; i < SpecialsList.Length; i++)
		{
			if (SpecialsList[i].text == specialName)
			{
				break;
			}
			if (SpecialsList[i].text == string.Empty)
			{
				SpecialsList[i].text = specialName;
				SpecialsList[i].color = specialColor;
				specialsCount++;
				break;
			}
		}
	}

	public void HandleFxStateChange(bool isFxOn)
	{
		if (base.gameObject == null)
		{
			RelaseEvents();
		}
		AudioHelper.SetMuteState(GetComponent<AudioSource>(), !isFxOn);
	}

	private void Update()
	{
		if (scoreGiven)
		{
			LevelScoreTextMesh.text = string.Format("{0:n0}", levelScore);
			LevelScoreTextMesh.Commit();
		}
		if (animationFinished)
		{
			// Empties the slots and resets the count so the next turn refills them from the first
			// label.
			for (int i = 0; i < SpecialsList.Length; i++)
			{
				SpecialsList[i].text = string.Empty;
				SpecialsList[i].gameObject.SetActive(false);
			}
			specialsCount = 0;
			base.gameObject.SetActive(false);
			if (!Ball.IsActive)
			{
				ShowBallsLeft();
			}
		}
	}

	/// <summary>
	/// Static events keep a reference to this instance, so handlers must be removed or they would
	/// keep calling into a destroyed object.
	/// </summary>
	private void RelaseEvents()
	{
		GameManager.OnScoreChanged -= DoScoreChanged;
		GameManager.OnFxStateChanged -= HandleFxStateChange;
		Canon.OnShootBall -= HandleShootBall;
	}

	private void OnDestroy()
	{
		RelaseEvents();
	}
	
	private void HandleShootBall()
	{
		animationFinished = false;
	}
}
