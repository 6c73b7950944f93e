public interface ISupersonicPlugin
{
	void ShowOfferWall(string applicationKey, string userId);
}
