/*
 * Countdown bomb that loses a turn on each TurnEnded event and shows its count. Any hit disarms it
 * through a coroutine that stops the countdown and destroys the bomb. At zero it either shows a
 * popup that can lead to Explode and level failure, or, with no balls left, waits for balls and
 * then adds turns to every bomb. Static flags shared by all bombs and reset in Awake limit this to
 * one popup at a time and one bomb_exploded count.
 */
using UnityEngine;
using System.Collections;

public class TimeBomb : MonoBehaviour 
{
	[Range(1, 9)]
	public int Turns;
	public tk2dTextMesh TurnsText;
	public GameObject VisualObject;
	public GameObject ExplodeObject;
	public AudioClip explosionSFX;
	public AudioClip hitSFX;
	private static bool showingPopup;
	private static bool bombExploaded = false;

	int TurnsLeft
	{
		get 
		{
			return Turns;
		}
	}

	void OnEnable()
	{
		GameManager.TurnEnded += HandleTurnEnded;
	}
	
	void OnDisable()
	{
		GameManager.TurnEnded -= HandleTurnEnded;
	}
	
	void Awake() 
	{
		UpdateTurns();
		bombExploaded = false;
		showingPopup = false;
		Singleton<GameManager>.Instance.IncrementGameEndValue("bomb_exploded", 0);
	}

	void Hit()
	{
		HandleHit();
	}

	void HitWithoutSound()
	{
		HandleHit();
	}

	void DestroyByPowerUp()
	{
		HandleHit();
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		HandleHit();
	}

	void HandleHit() 
	{
		Singleton<GameManager>.Instance.PlayFx( hitSFX );
		Disarm();
	}

	void HandleTurnEnded() 
	{
		Turns--;
		UpdateTurns();
		if( Turns <= 0 )
		{
			HandleNoMoreTurns();
		}
	}

	void DestroyByPowerUpWithBlue()
	{
		Disarm();
	}
	
	public void Disarm() 
	{
		StartCoroutine( DisarmInternal() );
	}

	IEnumerator DisarmInternal() 
	{
		// Unsubscribing first keeps a turn that ends during the half-second wait from counting
		// down; disabling the collider stops repeated hits.
		GameManager.TurnEnded -= HandleTurnEnded;
		GetComponent<Collider2D>().enabled = false;

		Destroy(VisualObject);

		GetComponentInChildren<ParticleSystem>().Play();

		yield return new WaitForSeconds(0.5f);

		Destroy(gameObject);
	}

	public void UpdateTurns()
	{
		// Fewer than 3 turns, so at 2, 1 or 0, shows the explode object.
		if ( Turns < 3 )
		{ 
			ExplodeObject.SetActive(true);
		} 
		else 
		{
			ExplodeObject.SetActive(false);
		}

		TurnsText.text = Turns.ToString();
		TurnsText.Commit();
	}

	void HandleNoMoreTurns () 
	{
		StartCoroutine( HandleNoMoreTurnsInternal() );
	}

	IEnumerator HandleNoMoreTurnsInternal() 
	{
		// A bomb reaching zero while another bomb's popup is open skips this.
		if( showingPopup == false )
		{
			showingPopup = true;

			if ( Singleton<GameManager>.Instance.NumberOfBalls > 0 ) 
			{
				yield return StartCoroutine( BombAboutToExplodeController.Show(false) );

				BombAboutToExplodeController controller = FindObjectOfType<BombAboutToExplodeController>();
				controller.OnClosed += BombAboutToExplodeClosed;
			} 
			else 
			{
				// int.Parse throws on a non-numeric setting; with the default of 5, a bomb at 0
				// turns goes to 5 once balls are available again.
				int buyNumberOfTurns = int.Parse( SettingsData.GetDefault("timebomb_turns_number","5") );
				
				while( Singleton<GameManager>.Instance.NumberOfBalls == 0 ) 
				{
					yield return null;
				}
				
				TimeBomb[] timeBombs = FindObjectsOfType<TimeBomb>();
				foreach( TimeBomb bomb in timeBombs )
				{
					bomb.Turns += buyNumberOfTurns;
					bomb.UpdateTurns();
				}

				showingPopup = false;
			}
		}
	}

	void BombAboutToExplodeClosed()
	{
		showingPopup = false;

		// Only a bomb still at exactly zero explodes, and the game is paused before the explosion
		// plays.
		if( Turns == 0 )
		{
			Singleton<GameManager>.Instance.SetGamePaused( true );
			Explode();
		}
	}

	public void Explode() 
	{
		if(!bombExploaded)
		{
			bombExploaded = true;
			Singleton<GameManager>.Instance.IncrementGameEndValue("bomb_exploded", 1);
		}

		ExplodeObject.SetActive( false );
		StartCoroutine( ExplodeInternal() );
	}

	IEnumerator ExplodeInternal ()
	{
		yield return null;
		Animator animator = GetComponentInChildren<Animator>();
		animator.SetTrigger ("Explode");
		Singleton<GameManager>.Instance.PlayFx( explosionSFX );
		// The extra frame lets the animator enter the Explode state before normalizedTime on layer
		// 0 is polled to the end of the clip.
		yield return null;
		
		while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f) 
		{
			yield return null;
		}

		Singleton<GameManager>.Instance.SetLevelStateFailure();
		LevelFailedController.ShowPopUp();
	}

	void OnValidate()
	{
		// Keeps the text and the explode object in step with Turns while it is edited in the
		// inspector.
		UpdateTurns();
	}
}
