using UnityEngine;

public class KeyElement : MonoBehaviour {
	public KeyType KeyType;
	public Sprite[] KeySprites;
	public AudioClip CollectSound;

	private bool collected;

	void Start() {
		RefreshSprite();
	}

	public void RefreshSprite() {
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		int index = (int)KeyType;
		if (spriteRenderer != null && KeySprites != null && index < KeySprites.Length) {
			spriteRenderer.sprite = KeySprites[index];
		}
	}

	void OnCollisionEnter2D(Collision2D coll) {
		Collect(coll.gameObject);
	}

	void OnTriggerEnter2D(Collider2D other) {
		Collect(other.gameObject);
	}

	private void Collect(GameObject other) {
		if (collected || !other.CompareTag("Ball")) {
			return;
		}
		collected = true;
		Singleton<GameManager>.Instance.PlayFx(CollectSound);
		foreach (KeyPegObstacle obstacle in FindObjectsOfType<KeyPegObstacle>()) {
			if (obstacle.KeyType == KeyType) {
				obstacle.Unlock();
			}
		}
		Destroy(gameObject);
	}
}
