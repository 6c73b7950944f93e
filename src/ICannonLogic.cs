using UnityEngine;

public interface ICannonLogic {
	float CalculateShootingAngle(Vector3 targetPos);

	void DrawTrajectory(Vector2 initialPosition, Vector2 velocity);

	void HideTrajectory();

	void ShowTrajectory();
}
