/*
 * When this component starts it waits two seconds and loads scene 0; the static Begin loads the
 * scene named RestartScreen.
 */
using UnityEngine;
using System.Collections;

public class RestartApp : MonoBehaviour
{

	// Use this for initialization
	void Start () {
        StartCoroutine(RestartWithDelay());
	}

	IEnumerator RestartWithDelay () {
        yield return new WaitForSeconds(2.0f);
        Application.LoadLevel(0);

	}
	
	public static void Begin () {
		Application.LoadLevel("RestartScreen");
    }
}
