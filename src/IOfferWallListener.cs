public interface IOfferWallListener
{
	void onOWShowSuccess();

	void onOWShowFail(string description);

	bool onOWAdCredited(int credits, int totalCredits);

	void onGetOWCreditsFailed(string message);

	void OnOWClosed();
}
