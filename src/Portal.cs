/*
 * Teleports balls between paired portals. A ball entering a portal in mode None starts
 * TeleportObject, which hides the ball, plays Exit on Target and waits a quarter second. It then
 * restores the ball's velocity and has Target place the ball at its own position. Target is now in
 * ObjectExiting, so the arriving ball is not sent back, and leaving its trigger returns the mode
 * to None.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System;

public class Portal : MonoBehaviour
{
	enum PortalMode { None, ObjectEntering, ObjectExiting };
	public Portal Target;
	public AudioClip portalSFX;

	[HideInInspector]
	public string PortalName;
	[HideInInspector]
	public string TargetPortalName;

	PortalMode mode;

	void OnTriggerEnter2D( Collider2D coll )
	{
		if( mode == PortalMode.None )
		{
			DoEnter( coll.gameObject );
		}
	}

	void OnTriggerExit2D( Collider2D coll )
	{
		if( mode == PortalMode.ObjectEntering )
		{
			mode = PortalMode.None;
		}
		if( mode == PortalMode.ObjectExiting )
		{
			mode = PortalMode.None;
		}
	}

	public void DoEnter( GameObject enteredObject )
	{
		if( mode == PortalMode.ObjectExiting )
		{
			return;
		}

		if( enteredObject.CompareTag( "Ball" ) )
		{
			mode = PortalMode.ObjectEntering;
			GetComponent<Animator>().SetTrigger( "Enter" );
			StartCoroutine( TeleportObject( enteredObject ) );
		}
	}

	IEnumerator TeleportObject( GameObject obj )
	{
		// Velocity is read before the ball is deactivated and written back after it is
		// reactivated.
		Vector2 v = obj.GetComponent<Rigidbody2D>().velocity;
		obj.SetActive( false );
		mode = PortalMode.None;

		Target.GetComponent<Animator>().SetTrigger( "Exit" );
		Singleton<GameManager>.Instance.PlayFx( portalSFX );
		yield return new WaitForSeconds( 0.25f );
		obj.SetActive( true );
		obj.GetComponent<Rigidbody2D>().velocity = v;
		Target.DoExit( obj );
	}

	public void DoExit( GameObject teleportedObject )
	{
		mode = PortalMode.ObjectExiting;
		teleportedObject.transform.position = transform.position;
	}

	public void OnValidate()
	{
		// A name that is empty or shared with another loaded portal is replaced, so a duplicated
		// portal gets a unique name from the current tick count.
		if( String.IsNullOrEmpty( PortalName ) || FindObjectsOfType<Portal>().Where( portal => portal.PortalName == PortalName ).ToArray().Length > 1 )
		{
			PortalName = GenerateName();
		}
	}

	static string GenerateName()
	{
		return string.Format( "portal_{0}", DateTime.Now.Ticks );
	}

	public override string ToString()
	{
		return PortalName;
	}

	void OnDrawGizmos()
	{
		if( Target != null )
		{
			// Only half the line is drawn, so two portals linked to each other together draw one
			// full line.
			Debug.DrawLine( transform.position, Vector2.Lerp( transform.position, Target.transform.position, 0.5f ), Color.green );
		}
	}
}
