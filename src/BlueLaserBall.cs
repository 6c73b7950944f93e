/*
 * Moves the laser ball in a straight line at Velocity from its starting position to the target's
 * HitPoint. On arrival it raises ReachedTarget, destroys the ball and, if the target is a peg,
 * sends it "DestroyByPowerUp".
 */
using UnityEngine;
using System;

public class BlueLaserBall : MonoBehaviour
{
	public float Velocity;

	private Vector2 startPoint;
	private Vector2 endPoint;
	private Transform targetPoint;
	private Ball ballReference;
	private float startTime;
	private float duration;
	private LaserData target;

	public event Action ReachedTarget;

	public void SetTarget(LaserData target)
	{
		this.target = target;

		startTime = Time.time;

		endPoint = target.HitPoint;

		duration = (transform.position - (Vector3)endPoint).magnitude / Velocity;
	}

	// Use this for initialization
	private void Start()
	{
		// Start resets startTime and duration from the current position, so SetTarget has to
		// supply endPoint before Start runs. Duration is distance divided by Velocity: 3 units at
		// 6 per second takes 0.5 s.
		this.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		ballReference = this.GetComponent<Ball>();

		startTime = Time.time;

		startPoint = transform.position;

		duration = (transform.position - (Vector3)endPoint).magnitude / Velocity;
	}

	// Update is called once per frame
	private void Update()
	{
		// t is the elapsed fraction of the flight; Vector2.Lerp clamps it, so the ball stops at
		// endPoint.
		float t = (Time.time - startTime) / duration;

		transform.position = Vector2.Lerp(startPoint, endPoint, t);

		if (t >= 1)
		{
			OnReachedTarget();

			ballReference.DestroyBall(false);

			if (target.IsPeg)
			{
				target.HitObject.SendMessage("DestroyByPowerUp");
			}
		}
	}

	private void OnReachedTarget()
	{
		if (ReachedTarget != null)
			ReachedTarget();
	}
}
