/*
 * Fan that pushes balls through a child ForceField. Start and every Update copy the on flag and
 * force values onto the field, so inspector changes apply at once. A collision toggles the fan and
 * starts or stops a looping pooled sound. From bonus time on, the fan is switched off and ignores
 * hits.
 */
using UnityEngine;

public class WindObstacle : MonoBehaviour 
{
	public bool TurnedOn;
	public float WindForce;
	public float WindForceBigBall;
	public AudioClip hitSoundFX;
	public AudioClip onSoundFX;
	
	private SoundPoolItem onSoundItem;
	private Animator animator;
	private ForceField windMaker;
	private bool		isBonusTime;

	private void OnEnable()
	{
		// animator is assigned only in Start, which runs after the first OnEnable, so this sync
		// happens only on later re-enables.
		if (animator != null)
			animator.SetBool("TurnedOn", TurnedOn);

		GameManager.OnLevelStateChanged += HandleOnLevelStateChanged;
	}

	private void OnDisable ()
	{
		GameManager.OnLevelStateChanged -= HandleOnLevelStateChanged;
	}

	void HandleOnLevelStateChanged (GameManager.PlayState newState)
	{
		if ( newState  == GameManager.PlayState.BonusTime ) 
		{
			isBonusTime = true;
			TurnedOn = false;
			animator.SetBool("TurnedOn", TurnedOn);
			windMaker.TurnedOn = TurnedOn;

			if (onSoundItem != null)
			{
				// The looping sound is stopped by deactivating its pool item.
				onSoundItem.gameObject.SetActive (false);
				onSoundItem = null;
			}
		}
	}

	private void Start()
	{
		animator = GetComponent<Animator>();
		windMaker = GetComponentInChildren<ForceField>();
		animator.SetBool("TurnedOn", TurnedOn);
		windMaker.TurnedOn = TurnedOn;
		windMaker.ForceAmount = WindForce;
		windMaker.ForceAmountBigBall = WindForceBigBall;
		if (TurnedOn)
			onSoundItem = Singleton<GameManager>.Instance.PlaySoundFromPool(onSoundFX, true);
	}
	
	private void Update()
	{
		windMaker.ForceAmount = WindForce;
		windMaker.ForceAmountBigBall = WindForceBigBall;
		windMaker.TurnedOn = TurnedOn;
	}
	
	private void OnCollisionEnter2D( Collision2D other )
	{
		// Nothing in this class clears isBonusTime, so hits stay ignored from then on.
		if (isBonusTime)
		{
			return;
		}

		Singleton<GameManager>.Instance.PlayFx(hitSoundFX);
		TurnedOn = !TurnedOn;
		animator.SetBool("TurnedOn", TurnedOn);
		windMaker.TurnedOn = TurnedOn;
		
		if (TurnedOn)
		{
			onSoundItem = Singleton<GameManager>.Instance.PlaySoundFromPool(onSoundFX, true);
		}
		else
		{
			if(onSoundItem != null)
			{
				onSoundItem.gameObject.SetActive(false);
				onSoundItem = null;
			}
		}
	}
}
