using System;
using UnityEngine;

public class AdvertiserIdListener : AndroidJavaProxy {
	private readonly Action<string> onAdvertiserId;

	public AdvertiserIdListener(Action<string> onAdvertiserId) : base("com.telromex.customunityproject.AdvertiserIdListener") {
		this.onAdvertiserId = onAdvertiserId;
	}

	public void onAdvertiserIdRetrieved(string advertiserId) {
		if (onAdvertiserId != null) {
			onAdvertiserId(advertiserId);
		}
	}
}
