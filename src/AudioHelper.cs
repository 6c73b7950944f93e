using UnityEngine;

public static class AudioHelper {
	public static void SetMuteState(AudioSource audioSource, bool mute) {
		if (audioSource != null) {
			audioSource.mute = mute;
		}
	}
}
