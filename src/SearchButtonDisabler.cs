/*
 * Deactivates its object at start unless friends_search_enabled reads true, passing false as
 * default.
 */
using UnityEngine;

public class SearchButtonDisabler : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (SettingsData.GetDefaultBool("friends_search_enabled", false) == false)
        {
            gameObject.SetActive(false);
        }
	}
}
