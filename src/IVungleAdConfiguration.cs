/// <summary>
/// Setters shared by platform ad configs passed to ShowVideo overloads.
/// </summary>
public interface IVungleAdConfiguration{
	void setIncentivized(bool isIncentivized);
	void setExtra(int index, string value);
}
