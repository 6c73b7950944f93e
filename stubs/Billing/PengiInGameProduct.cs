// Stand-in for the store billing's in-game product (a catalogue entry with its rewards, also called QuavilixInGameProduct): not the real thing; the entries come from Resources/Data/BillingProducts.json, no store is asked.
public class PengiInGameProduct : PengiProduct {
	public enum RewardType {
		Gems,
		FreeGems,
		BigBallBooster,
		GhostBooster,
		ThreeBallsBooster,
		LaserBooster
	}

	public class RewardItem {
		public RewardType type;
		public int amonut;
	}

	public RewardItem[] Rewards = new RewardItem[0];
}
