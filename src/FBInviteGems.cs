/*
 * Shows the gems given for an invite on every listed text when the invite_gives_reward setting is
 * 1, and otherwise hides this object.
 */
using UnityEngine;

public class FBInviteGems : MonoBehaviour
{
	
	public tk2dTextMesh [] GemsCountTexts; 

	// Use this for initialization
	void Start () {
		
		if(SettingsData.GetDefaultInt("invite_gives_reward", 0) == 1)
		{
			string gemsForInvite = SettingsData.GetDefaultInt("gems_for_invite", 0).ToString();
			
			foreach(tk2dTextMesh txt in GemsCountTexts)
			{
				txt.text = gemsForInvite;
				// Commit makes tk2d rebuild the mesh so the new text appears.
				txt.Commit();
			}
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
