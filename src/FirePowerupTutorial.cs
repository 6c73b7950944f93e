/*
 * Plays a tutorial animation that pauses the game and can send a fake copy of a given peg toward a
 * fixed point. The caller's action runs one second in, and the game is unpaused once the animation
 * finishes. Instance is assigned in Awake, so it is only set after that runs.
 */
using System.Collections;
using UnityEngine;

public class FirePowerupTutorial : MonoBehaviour
{
	public static FirePowerupTutorial Instance;

	public Animation TutorialAnimation;

	public Sprite BlueOnSprite;

	public FakePegAnimation FakePeg;

	private void Awake()
	{
		Instance = this;
	}

	public void PlayAnimation(Transform pegTransform, System.Action action)
	{
		StartCoroutine(PlayAnimationAndWait(pegTransform, action));
	}

	private IEnumerator PlayAnimationAndWait(Transform pegTransform, System.Action action)
	{
		TutorialAnimation.Play();
		Singleton<GameManager>.Instance.SetGamePaused(true);
		if (BlueOnSprite != null)
		{
			FakePegAnimation clone = Object.Instantiate(FakePeg);
			clone.transform.localScale = pegTransform.localScale;
			clone.transform.rotation = pegTransform.rotation;
			clone.FakeSpriteRenderer.sprite = BlueOnSprite;
			clone.FakeSpriteRenderer.color = Color.white;
			clone.StartPosition = pegTransform.position;
			clone.EndPosition = new Vector3(0f, 3f, 0f);
		}
		// Waiting on ContinueGame means the action fires after one second even if the animation is
		// still playing. Unpausing additionally waits for the animation to stop.
		yield return StartCoroutine(ContinueGame(action));
		while (TutorialAnimation.isPlaying)
		{
			yield return null;
		}
		Singleton<GameManager>.Instance.SetGamePaused(false);
	}

	private IEnumerator ContinueGame(System.Action action)
	{
		yield return new WaitForSeconds(1f);
		action();
	}
}
