/*
 * Plays the golden-ball sounds: a one-shot opening explosion, a flying sound taken from the sound
 * pool, and hit explosions cycled through HitExplodes.
 */
using UnityEngine;

public class GoldenBallHelper : MonoBehaviour
{
	public AudioClip FirstExplode;

	public AudioClip FlyingSound;

	public AudioClip[] HitExplodes;

	private int currentHitExplosion;

	private SoundPoolItem flyingSoundItem;

	public void PlayFirstExplode()
	{
		Singleton<GameManager>.Instance.PlayFx(FirstExplode);
	}

	public void PlayFlyingSound()
	{
		// A new pooled sound starts only if none is held or the held item was deactivated, so
		// repeated calls don't stack copies.
		if (flyingSoundItem == null || (flyingSoundItem != null && !flyingSoundItem.gameObject.activeSelf))
		{
			flyingSoundItem = Singleton<GameManager>.Instance.PlaySoundFromPool(FlyingSound, true);
		}
	}

	public void StopFlyingSound()
	{
		if (flyingSoundItem != null)
		{
			flyingSoundItem.gameObject.SetActive(false);
		}
	}

	public void PlayHitExplodes()
	{
		Singleton<GameManager>.Instance.PlayFx(HitExplodes[currentHitExplosion++]);
		// Wraps to the first clip after the last: with 3 clips, the fourth call plays clip 0
		// again.
		if (currentHitExplosion >= HitExplodes.Length)
		{
			ResetHitCounter();
		}
	}

	public void ResetHitCounter()
	{
		currentHitExplosion = 0;
	}
}
