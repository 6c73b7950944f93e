/*
 * Runs the fireworks power-up while its object is active: enabling pauses the game and disabling
 * unpauses it. AddTurn counts pending activations; UnActivateObject consumes one and hides the
 * object when none remain. DoFireworksPowerup shakes the camera repeatedly, and it schedules every
 * peg to take a firework hit and every time bomb to be disarmed, staggered by horizontal position.
 */
using System.Collections;
using UnityEngine;

public class FireworksPowerupApplier : MonoBehaviour
{
	private const float Segments = 4f;

	public GameObject FireworkPrefab;

	public float TotalTime;

	public float SegmentSize;

	public AudioClip explosionSound;

	private int turnsLeft;

	private bool canShake;

	public void PlayExplosionSound()
	{
		Singleton<GameManager>.Instance.PlayFx(explosionSound);
	}

	public void DoFireworksPowerup()
	{
		DestroyThem();
	}

	public void UnActivateObject()
	{
		// Clearing canShake ends the ShakeCamera loop after its current wait.
		canShake = false;
		turnsLeft--;
		if (turnsLeft == 0)
		{
			base.gameObject.SetActive(false);
		}
	}

	public void AddTurn()
	{
		turnsLeft++;
	}

	private void OnEnable()
	{
		Singleton<GameManager>.Instance.SetGamePaused(true);
	}

	private void OnDisable()
	{
		Singleton<GameManager>.Instance.SetGamePaused(false);
	}

	private void DestroyThem()
	{
		canShake = true;
		StartCoroutine(ShakeCamera());
		Pinn[] pegs = Object.FindObjectsOfType<Pinn>();
		foreach (Pinn peg in pegs)
		{
			StartCoroutine(DestroyPeg(peg));
		}
		TimeBomb[] bombs = Object.FindObjectsOfType<TimeBomb>();
		foreach (TimeBomb bomb in bombs)
		{
			StartCoroutine(DestroyBomb(bomb));
		}
	}

	private IEnumerator ShakeCamera()
	{
		while (canShake)
		{
			Camera.main.GetComponent<CameraShaker>().Shake(Random.insideUnitCircle, 0.2f, 0.4f, 3f);
			yield return new WaitForSeconds(0.2f);
		}
	}

	private IEnumerator AddRandFireWork()
	{
		yield return new WaitForSeconds(0f);
		GameObject firework = Object.Instantiate(FireworkPrefab, new Vector3(Random.Range(-4f, 4f), Random.Range(-2.5f, 2.5f), 0f), Quaternion.identity) as GameObject;
		firework.GetComponent<FireworkColor>().Color = new Color[5]
		{
			Color.red,
			Color.green,
			Color.blue,
			Color.yellow,
			Color.white
		}[Random.Range(0, 5)];
	}

	public void addRandomFirework()
	{
	}

	private IEnumerator DestroyPeg(Pinn peg)
	{
		// Peg x is bucketed into columns of SegmentSize, and odd columns are pushed later. With
		// SegmentSize 2, x = -1 gives column 1, delay step 0 + 2 = 2; x = 1 gives column 2, step
		// 1; x = 3 gives column 3, step 1 + 2 = 3. The step is multiplied by a quarter of
		// TotalTime and clamped to 0..TotalTime, so pegs far enough left get a negative step and
		// fire immediately.
		float delay = Mathf.Floor(peg.transform.position.x / SegmentSize + 1.5f);
		delay = (int)delay / 2 + delay % 2f * 2f;
		delay = delay * TotalTime / Segments;
		yield return new WaitForSeconds(Mathf.Clamp(delay, 0f, TotalTime));
		peg.FireworkHit();
	}

	private IEnumerator DestroyBomb(TimeBomb bomb)
	{
		float delay = Mathf.Floor(bomb.transform.position.x / SegmentSize + 1.5f);
		delay = (int)delay / 2 + delay % 2f * 2f;
		delay = delay * TotalTime / Segments;
		yield return new WaitForSeconds(Mathf.Clamp(delay, 0f, TotalTime));
		bomb.Disarm();
	}
}
