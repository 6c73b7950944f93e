using System;

public interface IVideoAds {
	event Action<bool> VideoEnded;

	void RequestVideos();

	void ShowVideo();
}
