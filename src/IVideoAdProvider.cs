public interface IVideoAdProvider
{
	string ProviderName { get; }

	bool IsVideoAdAvailable();

	void ShowVideo();
}
