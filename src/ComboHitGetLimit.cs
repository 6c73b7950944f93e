using UnityEngine;

public class ComboHitGetLimit : MonoBehaviour 
{
	public tk2dTextMesh Text;

	// Use this for initialization
	void Start () 
	{
		// Reads the static set in ComboHitCount.Start, so that Start must run first.
		Text.text = "X" + ComboHitCount.ComboPegHitLimit;
	}
}
