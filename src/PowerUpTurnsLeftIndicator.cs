/*
 * Shows a power-up's remaining turns on the tk2d text mesh attached to the same object.
 */
using UnityEngine;

public class PowerUpTurnsLeftIndicator : MonoBehaviour
{
    private tk2dTextMesh numberOfTurnsMesh;

    private void Start()
    {
        // The mesh is only fetched here, so UpdateTextIndicator relies on Start having run first.
        numberOfTurnsMesh = GetComponent<tk2dTextMesh>();   
    }

    public void UpdateTextIndicator(int turns)
    {
        // Zero or negative turns clear the label; 1234 shows as "1,234" under a culture that uses
        // comma separators.
        if (turns > 0)
        {
            numberOfTurnsMesh.text = string.Format("{0:n0}", turns);
        }       
        else
        {
            numberOfTurnsMesh.text = string.Empty;
        }

        numberOfTurnsMesh.Commit();
    }

    private void OnDestroy()
    {
        PowerUpBase.TurnsLeftChanged -= UpdateTextIndicator;
    }
}
