public class RainbowGrenadePowerUp : HorizontalBlowPowerUp {
	public RainbowGrenadePowerUp() : base("RainbowGrenade") {
	}
}
