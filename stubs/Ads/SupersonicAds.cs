// Stand-in for the Supersonic offer wall SDK (its native side, which AndroidSupersonic and IOSSupersonic reach): not the real thing; no ad network is reached, the wall opens at once, credits come only when the host gives them, and it closes when the host closes it.
public class SupersonicAds : ISupersonicPlugin
{
	public static SupersonicAds OpenWall { get; private set; }

	private readonly IOfferWallListener listener;
	private int totalCredits;

	public SupersonicAds(IOfferWallListener listener)
	{
		this.listener = listener;
	}

	public void ShowOfferWall(string applicationKey, string userId)
	{
		OpenWall = this;
		listener.onOWShowSuccess();
	}

	public void Credit(int credits)
	{
		totalCredits += credits;
		listener.onOWAdCredited(credits, totalCredits);
	}

	public void Close()
	{
		if (OpenWall == this)
		{
			OpenWall = null;
		}
		listener.OnOWClosed();
	}
}
