using UnityEngine;

public class MusicManager : MonoBehaviour {
	private AudioSource musicSource;

	public AudioClip MusicClip {
		get { return MusicSource.clip; }
		set {
			if (MusicSource.clip == value && MusicSource.isPlaying) {
				return;
			}
			MusicSource.clip = value;
			MusicSource.loop = true;
			if (value != null) {
				MusicSource.Play();
			} else {
				MusicSource.Stop();
			}
		}
	}

	private AudioSource MusicSource {
		get {
			if (musicSource == null) {
				musicSource = GetComponent<AudioSource>();
				if (musicSource == null) {
					musicSource = gameObject.AddComponent<AudioSource>();
				}
			}
			return musicSource;
		}
	}
}
