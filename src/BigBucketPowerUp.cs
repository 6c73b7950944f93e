/// <summary>
/// Adds three turns to the shared count and activates itself, without a turns indicator or a
/// trajectory change.
/// </summary>
public class BigBucketPowerUp : PowerUpBase
{
	private const int POWERUP_TURNS = 3;

	public BigBucketPowerUp()
		: base(false)
	{
	}

	public override void ApplyPowerUp()
	{
		TurnsLeft += POWERUP_TURNS;
		SetActive(true);
	}

	protected override void SetPowerupTrajectory()
	{

	}
}
