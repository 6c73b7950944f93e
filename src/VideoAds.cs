using System;

public class VideoAds : Singleton<VideoAds, IVideoAds>, IVideoAds {
	public event Action<bool> VideoEnded;

	private IVideoAdProvider provider;
	private bool showing;

	public void RequestVideos() {
		if (provider == null) {
			VunglePlugin.Instance.OnVideoView += HandleVideoView;
			provider = VunglePlugin.Instance;
		}
	}

	public void ShowVideo() {
		RequestVideos();
		if (!provider.IsVideoAdAvailable()) {
			EndVideo(false);
			return;
		}
		showing = true;
		provider.ShowVideo();
	}

	private void HandleVideoView(bool isCompleted, int watchedMillis, int videoDurationMillis) {
		if (showing) {
			showing = false;
			EndVideo(isCompleted);
		}
	}

	private void EndVideo(bool isCompleted) {
		if (VideoEnded != null) {
			VideoEnded(isCompleted);
		}
	}

}
