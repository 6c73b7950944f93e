/*
 * On its first explodable contact, the grenade ball sends DestroyByPowerUpWithBlue to every
 * explodable collider within DamageRadius, plays the explosion sound and effect, and shakes the
 * camera according to impact speed. It then freezes and hides itself. After a one-second wait, it
 * destroys its Ball once PowerUp.AnimationGameObject is missing or inactive, checking every 0.1 s.
 * It also spins at Torque degrees per second and draws its damage radius as a gizmo.
 */
using System.Collections;
using UnityEngine;

public class GrenadeExplosion : MonoBehaviour
{
	private const float MAX_VELOCITY_FOR_CAMERA_SHAKE = 6f;

	private const float MAX_SHAKE_MAGNITUDE = 0.1f;

	public Transform ExplosionPrefab;

	public GameObject BallTrail;

	public float Torque;

	public AudioClip explosionSound;

	public float DamageRadius = 1f;

	private bool didHit;

	private void OnCollisionEnter2D(Collision2D coll)
	{
		if (!didHit && Utils.IsExplodable(coll.gameObject))
		{
			// didHit makes the explosion run only once, even if more collisions arrive before the
			// ball is removed.
			didHit = true;
			Collider2D[] hits = Physics2D.OverlapCircleAll(base.transform.position, DamageRadius);
			foreach (Collider2D hit in hits)
			{
				if (Utils.IsExplodable(hit.gameObject))
				{
					hit.gameObject.SendMessage("DestroyByPowerUpWithBlue");
				}
			}
			Singleton<GameManager>.Instance.PlayFx(explosionSound);
			Object.Instantiate(ExplosionPrefab, coll.contacts[0].point, Quaternion.identity);
			CameraShaker shaker = Camera.main.GetComponent<CameraShaker>();
			if (shaker)
			{
				Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
				float clampedSpeed = Mathf.Clamp(velocity.magnitude, 0f, MAX_VELOCITY_FOR_CAMERA_SHAKE);
				// Speed is clamped to 6 and scaled into 0..0.1. A ball moving at 3 units per
				// second shakes with magnitude 0.05; anything at 6 or faster shakes with 0.1.
				float magnitude = clampedSpeed / MAX_VELOCITY_FOR_CAMERA_SHAKE * MAX_SHAKE_MAGNITUDE;
				shaker.Shake(new Vector3(0.01f, 0f), 0.5f, magnitude, 20f);
			}
			StartCoroutine(SelfDestroy());
		}
	}

	private void Update()
	{
		base.transform.Rotate(Vector3.forward, Torque * Time.deltaTime, Space.Self);
	}

	private IEnumerator SelfDestroy()
	{
		// Making the body kinematic stops physics from moving it during the wait.
		GetComponent<Rigidbody2D>().isKinematic = true;
		GetComponent<SpriteRenderer>().sprite = null;
		if (GetComponent<Animator>())
		{
			Object.Destroy(GetComponent<Animator>());
		}
		if (BallTrail)
		{
			BallTrail.SetActive(false);
		}
		yield return new WaitForSeconds(1f);
		if (PowerUp.AnimationGameObject == null)
		{
			GetComponent<Ball>().DestroyBall(false);
			yield break;
		}
		if (!PowerUp.AnimationGameObject.activeSelf)
		{
			GetComponent<Ball>().DestroyBall(false);
			yield break;
		}
		while (PowerUp.AnimationGameObject.activeSelf)
		{
			yield return new WaitForSeconds(0.1f);
		}
		GetComponent<Ball>().DestroyBall(false);
	}

	private void CreateNewBall(Vector3 position)
	{
		GameObject ballPrefab = Resources.Load("Ball") as GameObject;
		GameObject newBall = Object.Instantiate(ballPrefab);
		newBall.transform.position = position;
		newBall.GetComponent<Rigidbody2D>().velocity = new Vector3(2f, Random.Range(4f, 8f));
		newBall.GetComponent<Rigidbody2D>().gravityScale = 1f;
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(base.transform.position, DamageRadius);
	}
}
