using UnityEngine;

public class SoundPoolItem : MonoBehaviour {
	private AudioSource itemAudioSource;

	public AudioSource ItemAudioSource {
		get {
			if (itemAudioSource == null) {
				itemAudioSource = GetComponent<AudioSource>();
				if (itemAudioSource == null) {
					itemAudioSource = gameObject.AddComponent<AudioSource>();
				}
			}
			return itemAudioSource;
		}
	}

	void OnEnable() {
		GameManager.OnFxStateChanged += HandleFxStateChange;
		HandleFxStateChange(Singleton<GameManager>.Instance.IsFxOn());
	}

	void OnDisable() {
		GameManager.OnFxStateChanged -= HandleFxStateChange;
		if (itemAudioSource != null) {
			itemAudioSource.Stop();
		}
	}

	void Update() {
		if (!ItemAudioSource.loop && !ItemAudioSource.isPlaying) {
			gameObject.SetActive(false);
		}
	}

	public void HandleFxStateChange(bool isFxOn) {
		ItemAudioSource.mute = !isFxOn;
	}
}
