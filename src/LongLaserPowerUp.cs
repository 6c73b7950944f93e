public class LongLaserPowerUp : RedLaserPowerUp {
	public LongLaserPowerUp() : base("LongLaserTrajectory") {
	}
}
