/*
 * Shows the shared power-up TurnsLeft count in a text mesh while enabled, and clears it when the
 * count is zero or below.
 */
using UnityEngine;

public class ShootThroughPowerUpTurnsLeftIndicator : MonoBehaviour
{
	public tk2dTextMesh NumberOfTurnsMesh;

	void OnEnable()
	{
		PowerUpBase.TurnsLeftChanged += UpdateTextIndicator;
	}

	void UpdateTextIndicator(int newTurnsAmount)
	{
		if (newTurnsAmount > 0)
		{
			// n0 gives group separators and no decimals, e.g. 2 shows as "2".
			NumberOfTurnsMesh.text = string.Format("{0:n0}", newTurnsAmount);
		}
		else
		{
			NumberOfTurnsMesh.text = string.Empty;
		}

		NumberOfTurnsMesh.Commit();
	}

	void OnDisable()
	{
		PowerUpBase.TurnsLeftChanged -= UpdateTextIndicator;
	}
}
