using UnityEngine;

public class ComboHitSameGetLimit : MonoBehaviour 
{
	public tk2dTextMesh Text;

	// Use this for initialization
	void Start () 
	{
		Text.text = string.Empty + ComboHitSameStockManager.CurrentHitNumber;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Refreshed every frame because CurrentHitNumber can change after Start.
		Text.text = string.Empty + ComboHitSameStockManager.CurrentHitNumber;
	}
}
