/*
 * Plain data holder for a coin-balance change and its ltid value.
 */
namespace SponsorPay
{
	public class DeltaOfCoins
	{
		public DeltaOfCoins () { }

		// Properties
		public string ltid { get; set; }

		public double deltaOfCoins { get; set; }
	}
}
