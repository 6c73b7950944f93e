/*
 * On its first explodable contact, the ball destroys every explodable collider in a horizontal
 * band spanning x -5 to 5, 0.3 units tall and centred on the hit object's y. It shakes the camera
 * and detaches its explosion effect at that object. After two seconds it removes the effect, then
 * destroys AttachedBall once PowerUp.AnimationGameObject is missing or inactive.
 */
using System.Collections;
using UnityEngine;

public class HorizontalBlowDamage : MonoBehaviour
{
	public Ball AttachedBall;

	public SpriteRenderer BallRenderer;

	public GameObject BallTrail;

	public GameObject HorizontalExplosion;

	public AudioClip explosionSound;

	private bool didHit;

	private void OnCollisionEnter2D(Collision2D coll)
	{
		if (!didHit && Utils.IsExplodable(coll.gameObject))
		{
			didHit = true;
			// OverlapAreaAll takes opposite corners: with the hit object at y = 1, the band spans
			// y 0.85 to 1.15.
			Collider2D[] hits = Physics2D.OverlapAreaAll(new Vector2(-5f, coll.collider.transform.position.y + 0.15f), new Vector2(5f, coll.collider.transform.position.y - 0.15f));
			foreach (Collider2D hit in hits)
			{
				GameObject hitObject = hit.gameObject;
				if (Utils.IsExplodable(hitObject))
				{
					hitObject.SendMessage("DestroyByPowerUpWithBlue");
				}
			}
			CameraShaker shaker = Camera.main.GetComponent<CameraShaker>();
			if (shaker)
			{
				shaker.Shake(new Vector3(0.01f, 0.01f), 2f, 0.1f, 20f);
			}
			StartCoroutine(StartDestroy(coll.collider.transform.position));
		}
	}

	private IEnumerator StartDestroy(Vector3 explosionPos)
	{
		GetComponent<Rigidbody2D>().isKinematic = true;
		base.transform.eulerAngles = Vector3.zero;
		BallRenderer.sprite = null;
		BallRenderer.enabled = false;
		BallTrail.SetActive(false);
		// Unparenting lets the explosion stay at the hit position independent of the ball's
		// transform.
		HorizontalExplosion.transform.parent = null;
		HorizontalExplosion.transform.position = explosionPos;
		Singleton<GameManager>.Instance.PlayFx(explosionSound);
		HorizontalExplosion.SetActive(true);
		yield return new WaitForSeconds(2f);
		Object.Destroy(HorizontalExplosion);
		if (PowerUp.AnimationGameObject == null)
		{
			AttachedBall.DestroyBall(false);
			yield break;
		}
		if (!PowerUp.AnimationGameObject.activeSelf)
		{
			AttachedBall.DestroyBall(false);
			yield break;
		}
		// Polls every 0.1 s so the ball is not destroyed while the power-up animation is still
		// showing.
		while (PowerUp.AnimationGameObject.activeSelf)
		{
			yield return new WaitForSeconds(0.1f);
		}
		AttachedBall.DestroyBall(false);
	}

	private void CreateNewBall(Vector3 position)
	{
		GameObject ballPrefab = Resources.Load("Ball") as GameObject;
		GameObject newBall = Object.Instantiate(ballPrefab);
		newBall.transform.position = position;
		newBall.GetComponent<Rigidbody2D>().velocity = new Vector3(2f, Random.Range(4f, 8f));
		newBall.GetComponent<Rigidbody2D>().gravityScale = 1f;
	}
}
