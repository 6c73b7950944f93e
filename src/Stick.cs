/*
 * Rotating stick whose physics freezes and resumes with game state. Level-state, pause and
 * falling-peg events call StopStick or MoveStick. StopStick saves the angular velocity and makes
 * the body kinematic, and MoveStick restores both. isMoving keeps repeated calls from overwriting
 * the saved speed. Each physics step copies the stick's rotation onto ConnectedRigidbody.
 */
using UnityEngine;

public class Stick : MonoBehaviour
{
	public Rigidbody2D StickRigidbody;
	public Rigidbody2D ConnectedRigidbody;
	public Collider2D StaticCollider;
	public Collider2D StaticCollider2;
	public Collider2D[] StickColliders;

	private float tempAngularVelocity;
	private bool isMoving;

	void Start()
	{
		GameManager.OnLevelStateChanged += HandleOnLevelStateChanged;
		GameManager.OnPauseStateChanged += HandlePauseStateChange;
		FallingPegsHelper.OnFallingPegsStateChanged += HandleFallingPegsStateChange;
		
		foreach (var collider in StickColliders) 
		{
			// Keeps the two static colliders from blocking the stick's own colliders.
			Physics2D.IgnoreCollision(StaticCollider, collider);
			Physics2D.IgnoreCollision(StaticCollider2, collider);
		}
	}
	
	void FixedUpdate()
	{
		ConnectedRigidbody.rotation = StickRigidbody.rotation;
	}
	
	void OnDestroy ()
	{
		// The events are static, so without unsubscribing they would keep calling this destroyed
		// component.
		GameManager.OnLevelStateChanged -= HandleOnLevelStateChanged;
		GameManager.OnPauseStateChanged -= HandlePauseStateChange;
		FallingPegsHelper.OnFallingPegsStateChanged -= HandleFallingPegsStateChange;
	}

	void HandleOnLevelStateChanged (GameManager.PlayState newState)
	{
		switch (newState) 
		{
		case GameManager.PlayState.Playing:
		case GameManager.PlayState.BonusTime:
			{
				MoveStick();
				break;
			}
		
		case GameManager.PlayState.NotPlaying:
		case GameManager.PlayState.Success:
		case GameManager.PlayState.Failure:
		case GameManager.PlayState.Paused:
			{
				StopStick();
				break;
			}
		}
	}

	void HandleFallingPegsStateChange (bool started)
	{
		if (started) 
		{
			MoveStick();
		}
		else
		{
			StopStick();
		}
	}
	
	void HandlePauseStateChange (bool paused)
	{
		if (paused)
		{
			StopStick();
		}
		else if (this && gameObject.activeSelf) 
		{
			MoveStick();
		}
	}
	
	void StopStick ()
	{
		if (isMoving)
		{
			isMoving = false;
			tempAngularVelocity = StickRigidbody.angularVelocity;
			StickRigidbody.isKinematic = true;
		}
	}
	
	void MoveStick ()
	{
		// The first call applies the initial zero velocity; a stick saved spinning at 90 degrees
		// per second resumes at 90.
		if (!isMoving)
		{
			isMoving = true;
			StickRigidbody.isKinematic = false;
			StickRigidbody.angularVelocity = tempAngularVelocity;
		}
	}
}
