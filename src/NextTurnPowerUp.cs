/*
 * Power-up that, when late-applied, marks itself active and adds its constructor-given turn count
 * to the shared static PowerUpBase.TurnsLeft.
 */
using UnityEngine;

public class NextTurnPowerUp : PowerUpBase
{
	private int numberOfTurns;

	public NextTurnPowerUp( int turns, bool useTurnsIndicator = true )
		: base( useTurnsIndicator )
	{
		numberOfTurns = turns;
	}

	public override void LateApplyPowerUp() { 
		SetActive(true);
		PowerUpBase.TurnsLeft += numberOfTurns;
	}
}
