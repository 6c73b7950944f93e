/*
 * Plays the level bomb sound, plus the configuration's explosion sound when a configuration object
 * exists, then sends DestroyByPowerUp to every explodable object whose collider overlaps a
 * 1.5-unit circle around Position. The gizmo draws that same radius.
 */
using UnityEngine;

public class BombPowerUp : PowerUpBase {
	private const float BOMB_RADIUS = 1.5f;

	public override void ApplyPowerUp() {
		Pinn.ResetDestroySoundTimer();

		AudioClip bombFx = GameObject.FindGameObjectWithTag("LevelAssets").GetComponent<PowerUpAssets>().BombFx;
		GameManager.Instance.PlayFx(bombFx);
		 
		Collider2D[] items = Physics2D.OverlapCircleAll(Position, BOMB_RADIUS);

		if (PowerUp.ConfigurationGameObject != null) {
			AudioClip explosionSoundFx = PowerUp.ConfigurationGameObject.GetComponent<BombPowerupConfig>().explosionSound;
			GameManager.Instance.PlayFx(explosionSoundFx);
		}
		
		foreach (Collider2D collider in items) {
			if (Utils.IsExplodable(collider.gameObject)) {
				collider.gameObject.SendMessage("DestroyByPowerUp");
			}
		}
	}

	public override void OnGizmos() {
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(Position, BOMB_RADIUS);
	}
}
