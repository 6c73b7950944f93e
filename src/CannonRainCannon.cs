/*
 * Child-side helper of a cannon. CreateBall forwards to the CRCannon on the direct parent, and the
 * static pause event freezes this object's Animator by setting its speed to 0, then sets it back
 * to 1 on resume.
 */
using UnityEngine;

public class CannonRainCannon : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void CreateBall()
	{
		transform.parent.GetComponent<CRCannon>().CreateBall();
	}

    private void OnEnable()
    {
        GameManager.OnPauseStateChanged += HandlePauseStateChange;
    }

    private void OnDisable()
    {
        GameManager.OnPauseStateChanged -= HandlePauseStateChange;
    }

    private void HandlePauseStateChange(bool paused)
    {
        if (paused)
        {
            GetComponent<Animator>().speed = 0;
        }
        else
        {
            GetComponent<Animator>().speed = 1;
        }
    }
}
