/*
 * Maps power-up types to their descriptors and to new power-up objects. GetDescriptor loads a
 * PowerUpDescriptor from Resources under PowerUps/Data, named after the enum value, and caches it.
 * CreatePowerUpObject builds a fresh instance on each call; for a scene PowerUp, it also attaches
 * that object's transform. Every PowerUpBase constructor resets the shared power-up state and
 * subscribes to level exit, so creating an object has effects even before it is activated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PowerUpFactory
{
	private static Dictionary<PowerUpType, PowerUpDescriptor> descriptorCache = new Dictionary<PowerUpType, PowerUpDescriptor>();

	public static PowerUpDescriptor GetDescriptor(PowerUpType powerUpType)
	{
		PowerUpDescriptor descriptor = null;

		if (!descriptorCache.ContainsKey(powerUpType))
		{
			// For example, PowerUpType.BlueLaser loads PowerUps/Data/BlueLaser.
			string path = string.Format("PowerUps/Data/{0}", powerUpType.ToString());

			descriptor = Resources.Load<PowerUpDescriptor>(path);

			// A failed load isn't cached, so a missing descriptor returns null and is reloaded on
			// every call.
			if (descriptor != null)
			{
				descriptorCache.Add(powerUpType, descriptor);
			}
		}
		else
		{
			descriptor = descriptorCache[powerUpType];
		}

		return descriptor;
	}

	public static PowerUpBase CreatePowerUpObject(PowerUp powerUp)
	{
		PowerUpBase powerUpBase = CreatePowerUpObject(powerUp.SpecialPower);

		// Position reads this transform, so it has to be set before Position is used.
		powerUpBase.SetTransform(powerUp.transform);

		return powerUpBase;
	}

	public static PowerUpBase CreatePowerUpObject(PowerUpType powerUpType)
	{
		// None throws here; any other value without a case below logs an error and returns null.
		if (powerUpType == PowerUpType.None)
		{
			throw new ArgumentException("Cannot create powerUp of type: " + powerUpType);
		}

		PowerUpBase	powerUpObject = null;

		switch (powerUpType)
		{
			// The two big-ball types share one class and differ only in the prefab name passed in.
			case PowerUpType.CandyBigBall:
			powerUpObject = new BigBallPowerUp("BigBall");
			break;

			case PowerUpType.BeaverBucket:
			powerUpObject = new BigBucketPowerUp();
			break;

			// All three bomb types build the same BombPowerUp.
			case PowerUpType.BearBomb:
			powerUpObject = new BombPowerUp();
			break;

			case PowerUpType.CactusBigBall:
			powerUpObject = new BigBallPowerUp("CactusBigBall");
			break;

			case PowerUpType.HippoBomb:
			powerUpObject = new BombPowerUp();
			break;

			case PowerUpType.NinjaBomb:
			powerUpObject = new BombPowerUp();
			break;

			// Mummy3Balls and ThreeBalls both map to ThreeBallsPowerUp, just as Wheel and Wheel2
			// both map to WheelPowerUp.
			case PowerUpType.Mummy3Balls:
			powerUpObject = new ThreeBallsPowerUp();
			break;

			case PowerUpType.BunnyDrum:
			powerUpObject = new DrumPowerUp();
			break;
			
			case PowerUpType.BumperWall:
			powerUpObject = new BumperWallPowerUp();
			break;

			case PowerUpType.PharaohFire:
			powerUpObject = new FirePowerUp(false);
			break;

			// The tutorial variant differs only by the true flag passed to FirePowerUp.
			case PowerUpType.PharaohFireTutorial:
			powerUpObject = new FirePowerUp(true);
			break;

			case PowerUpType.Ghost:
			powerUpObject = new ShootThroughPowerUp();
			break;

			case PowerUpType.Boomerang:
			powerUpObject = new BoomerangPowerUp();
			break;

			case PowerUpType.Grenade:
			powerUpObject = new GrenadePowerUp();
			break;

			case PowerUpType.HorizontalBlow:
			powerUpObject = new HorizontalBlowPowerUp();
			break;

			case PowerUpType.MakeItRain:
			powerUpObject = new MakeItRainPowerUp();
			break;

			case PowerUpType.RedLaser:
			powerUpObject = new RedLaserPowerUp();
			break;

			case PowerUpType.Fireworks:
			powerUpObject = new FireworksPowerUp();
			break;

			case PowerUpType.LongLaser:
			powerUpObject = new LongLaserPowerUp();
			break;

			case PowerUpType.BlueLaser:
			powerUpObject = new BlueLaserPowerUp();
			break;

			case PowerUpType.ElephantDrum:
			powerUpObject = new ElephantDrumPowerUp();
			break;

			case PowerUpType.ThreeBalls:
			powerUpObject = new ThreeBallsPowerUp();
			break;

			case PowerUpType.CannonRain:
			powerUpObject = new CannonRainPowerUp();
			break;

			case PowerUpType.Triangle:
			powerUpObject = new TrianglePowerUp("TriangleBall");
			break;

			// Stacked case labels map both falling-peg types to one class.
			case PowerUpType.FallingPegs:
			case PowerUpType.HippoFallingPegs:
			powerUpObject = new FallingPegsPowerUp();
			break;

			case PowerUpType.TripleFireworks:
			powerUpObject = new TripleFireworksPowerUp();
			break;

			case PowerUpType.SplitingShreds:
			powerUpObject = new SplitingPowerUp();
			break;

			// Both reposition types share RepositionPowerUp.
			case PowerUpType.Reposition:
			case PowerUpType.NinjaReposition:
			powerUpObject = new RepositionPowerUp();
			break;

			case PowerUpType.FlyingBall:
			powerUpObject = new FlyingBallPowerUp();
			break;

			case PowerUpType.Wheel:
			powerUpObject = new WheelPowerUp();
			break;

			case PowerUpType.Wheel2:
			powerUpObject = new WheelPowerUp();
			break;

			case PowerUpType.RainbowGrenade:
			powerUpObject = new RainbowGrenadePowerUp();
			break;

			case PowerUpType.GoldenBall:
			powerUpObject = new GoldenBallPowerUp();
			break;

			case PowerUpType.RainbowBucket:
			powerUpObject = new RainbowBucketPowerUp();
			break;			
							
			default:
			Debug.LogError("Cannot create a powerup object! unknown powerup type: " + powerUpType);
			break;
		}

		return powerUpObject;
	}
	
}
