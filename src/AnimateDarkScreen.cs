/*
 * Turns changes of the public DarkScreen flag into single GameDarkScreen calls: Update compares it
 * with lastDarkScreen, then starts the effect when it goes from false to true and stops it when it
 * goes back.
 */
using UnityEngine;

public class AnimateDarkScreen : MonoBehaviour
{
    public bool DarkScreen;
    private bool lastDarkScreen;
	
    private void OnEnable()
    {
        DarkScreen = false;
        lastDarkScreen = false;
    }

	private void Update () 
	{
        if (!lastDarkScreen && DarkScreen)
        {
            lastDarkScreen = DarkScreen;
            GameDarkScreen.StartDarkScreen();
        }
        if (lastDarkScreen && !DarkScreen)
        {
            lastDarkScreen = DarkScreen;
            GameDarkScreen.StopDarkScreen();
        }
	}
}
