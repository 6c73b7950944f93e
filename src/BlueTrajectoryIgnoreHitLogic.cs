/*
 * Draws every trajectory dot with no hit test, so the line never ends early.
 */
using UnityEngine;

public class BlueTrajectoryIgnoreHitLogic : BlueTrajectoryLogic
{
	protected override bool HandleHitCheckingAndDrawing(int i)
	{
		DrawSightNoHit(i);
		return false;
	}
}
