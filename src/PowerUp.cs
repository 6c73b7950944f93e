/*
 * Component on a power-up peg. Start creates the power-up object and loads one animation object
 * and one configuration object shared by all instances. A collision, a trigger contact, a Hit
 * message or the ActivatePowerUp coroutine then hands the power-up to PowerUpManager. wasHit
 * allows one activation per instance, and activation also requires play in progress outside bonus
 * time with at least one complete peg.
 */
using UnityEngine;
using System.Collections;

public class PowerUp : MonoBehaviour
{	
	public static bool CanActivateInCurrentState
	{
		get
		{ 
			return Singleton<GameManager>.Instance.IsPlaying &&
				   Singleton<GameManager>.Instance.CurLevelState != GameManager.PlayState.BonusTime &&
					Pinn.NumberOfCompletePegs > 0;
		}
	}

	public PowerUpType SpecialPower;
	public int PowerUpID; 
	
	private PowerUpBase powerUp;
	private bool wasHit;
	
	public static GameObject AnimationGameObject;
	public static GameObject ConfigurationGameObject;
	private static GameObject animationPrefeb;
	/// <summary>
	/// Static guard so only one instance loads the animation object at a time; OnDestroy sets it
	/// back.
	/// </summary>
	private static bool canLoadAnimationObject = true;


	private bool CanActivate
	{ 
		get
		{ 
			return powerUp != null && 
					!wasHit && 
					CanActivateInCurrentState;
		} 
	} 
	
	private IEnumerator Start() 
	{
		if (SpecialPower != PowerUpType.None) 
		{
			powerUp = PowerUpFactory.CreatePowerUpObject(this);
			Singleton<GameManager>.Instance.IncrementGameEndValue(SpecialPower.ToString(), 0);

			if (AnimationGameObject == null && canLoadAnimationObject)
			{
				canLoadAnimationObject = false;
				PowerUpDescriptor descriptor = PowerUpFactory.GetDescriptor(SpecialPower);
				animationPrefeb = descriptor.AnimationPrefab;
				// Without a prefab the guard is released and Start ends, which also skips the
				// configuration object below.
				if (animationPrefeb == null)
				{
					canLoadAnimationObject = true;
					yield break;
				}
				// The object is instantiated inactive. Passing true also reaches inactive
				// children, so every PngToSprite and PngToSpriteForAnimation applies its image.
				AnimationGameObject = Object.Instantiate(animationPrefeb) as GameObject;
				AnimationGameObject.SetActive(false);
				PngToSprite[] pngImages = AnimationGameObject.GetComponentsInChildren<PngToSprite>( true );
				for( int i = 0; i < pngImages.Length; i++ )
				{
					pngImages[i].Apply();
				}
				PngToSpriteForAnimation[] pngImagesAnim = AnimationGameObject.GetComponentsInChildren<PngToSpriteForAnimation>( true );
				for( int i = 0; i < pngImagesAnim.Length; i++ )
				{
					pngImagesAnim[i].Apply();
				}
				canLoadAnimationObject = true;
			}
			
			if (ConfigurationGameObject == null && PowerUpFactory.GetDescriptor(SpecialPower).ConfigurationPrefab != null)
			{
				var configurationPrefab = PowerUpFactory.GetDescriptor(SpecialPower).ConfigurationPrefab;
				ConfigurationGameObject = Object.Instantiate(configurationPrefab) as GameObject;
			}

		}
	}

	void OnDestroy()
	{
		canLoadAnimationObject = true;
	}

	public void OnDrawGizmos() 
	{ 
		if (powerUp != null) 
			powerUp.OnGizmos(); 
	} 
	
	private void Hit()
	{
		OnCollisionEnter2D(null);
	}
	
	/// <summary>
	/// Behaves exactly like Hit; both fake a collision with no Collision2D.
	/// </summary>
	private void HitWithoutSound()
	{
		OnCollisionEnter2D(null);
	}
	
	private void TryActivatePowerUp()
	{
		// SendMessage calls Hit on every component of this GameObject that defines it, including
		// this class.
		gameObject.SendMessage("Hit");
	}
	
	private void OnTriggerEnter2D(Collider2D other) // for Ghost_Ball
	{
		// Only solid colliders count, so overlapping another trigger does not activate the
		// power-up.
		if (!other.isTrigger)
		{
			OnCollisionEnter2D(null);
		}
	}
	
	private void OnCollisionEnter2D( Collision2D coll )
	{
		if( CanActivate)
		{
			// A null collision is a synthetic hit, and real hits from objects tagged NonDestroying
			// are ignored. wasHit is set before activation, so a second contact in the meantime is
			// refused.
			if ( coll == null || !coll.gameObject.CompareTag("NonDestroying") )
			{
				wasHit = true;	
				if( coll != null )
				{
					powerUp.HitVelocity = coll.relativeVelocity;
				}
				else
				{
					powerUp.HitVelocity = Vector2.up;
				}
				Singleton<PowerUpManager>.Instance.ActivatePowerUp( powerUp, SpecialPower );
			}
		}
	}
	
	public IEnumerator ActivatePowerUp()
	{
		if(CanActivate)
		{
			// fake the collision
			wasHit = true;	
			powerUp.HitVelocity = Vector2.up; 
			// Yields the manager's result, unlike the collision path, which ignores it.
			yield return Singleton<PowerUpManager>.Instance.ActivatePowerUp( powerUp, SpecialPower );
		}
	}
	
	public static void OnAnimationStateChanged( bool started )
	{
		Singleton<GameManager>.Instance.SetGamePaused( started );
	}
	
	public void ChangePowerup(PowerUpBase chosenPowerup)
	{
		// Swapping in an object also lets an instance that had none become activatable.
		powerUp = chosenPowerup;
	}
}
