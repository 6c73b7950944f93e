using UnityEngine;

public class KeyPegObstacle : MonoBehaviour {
	public KeyType KeyType;
	public Sprite[] LockSprites;
	public AudioClip UnlockSound;
	public float UnlockTime = 0.5f;

	private bool unlocked;

	void Start() {
		RefreshSprite();
	}

	public void RefreshSprite() {
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		int index = (int)KeyType;
		if (spriteRenderer != null && LockSprites != null && index < LockSprites.Length) {
			spriteRenderer.sprite = LockSprites[index];
		}
	}

	public void Unlock() {
		if (unlocked) {
			return;
		}
		unlocked = true;
		Singleton<GameManager>.Instance.PlayFx(UnlockSound);
		foreach (Collider2D bodyCollider in GetComponentsInChildren<Collider2D>()) {
			bodyCollider.enabled = false;
		}
		Animator animator = GetComponent<Animator>();
		if (animator != null) {
			animator.SetTrigger("Unlock");
		}
		Destroy(gameObject, UnlockTime);
	}
}
