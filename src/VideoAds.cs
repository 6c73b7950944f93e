using System;

public class VideoAds : Singleton<VideoAds, IVideoAds>, IVideoAds {
	public event Action<bool> VideoEnded;

	public void RequestVideos() {
	}

	public void ShowVideo() {
		if (VideoEnded != null) {
			VideoEnded(false);
		}
	}
}
