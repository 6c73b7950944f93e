/*
 * Immutable record of one laser hit: the point hit, the Center that later beams start from, the
 * object hit, and whether it is a peg.
 */
using UnityEngine;

public class LaserData
{
	public LaserData(Vector2 HitPoint, Vector2 Center, GameObject HitObject, bool IsPeg)
	{
		this.HitPoint = HitPoint;
		this.Center = Center;
		this.HitObject = HitObject;
		this.IsPeg = IsPeg;
	}

	public Vector2 HitPoint { get; private set; }
	public Vector2 Center { get; private set; }
	public GameObject HitObject { get; private set; }
	public bool IsPeg { get; private set; }
}
