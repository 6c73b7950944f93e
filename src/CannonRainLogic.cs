/*
 * Runs the cannon rain power-up as one coroutine chain started by StartPowerUp. It hides the TopUI
 * object and the Cannon-tagged Canon, plays Enter, fires the cannons in pairs from the middle
 * outward, and plays Exit. Then it restores the UI and cannon and raises Complete. Each stage
 * waits for the one before it because every nested StartCoroutine is yielded. Pause events freeze
 * this Animator by setting its speed to 0.
 */
using UnityEngine;
using System;
using System.Collections;

public class CannonRainLogic : MonoBehaviour
{
	private const string ENTER_TRIGGER = "Enter";
	private const string SHOOT_TRIGGER = "Shoot";
	private const string EXIT_TRIGGER = "Exit";
	
	public CRCannon[] Cannons;
    public AudioClip[] shootingsSound;

	public event Action Complete;
	
	public void StartPowerUp()
	{
		StartCoroutine (EnterInternal());
	}
	
	private IEnumerator EnterInternal()
	{
        //Hide gui
        GameObject topLevelUI = GameObject.Find("TopUI");

        //Hide cannon
        GameObject currentCannonObj = GameObject.FindGameObjectWithTag("Cannon");
        Canon canon = currentCannonObj.GetComponent<Canon>();
        canon.HideCannon();

        // The UI is deactivated only after its reference is stored, because GameObject.Find does
        // not return inactive objects and this same reference is used to show it again.
        topLevelUI.SetActive(false);


		Animator animator = GetComponent<Animator>();
		animator.SetTrigger(ENTER_TRIGGER);
		
		// Waits a frame so the Enter transition has begun before the current state's length is
		// read.
		yield return null;
		yield return new WaitForSeconds(animator.GetCurrentAnimatorStateInfo(0).length);
		
		yield return StartCoroutine(ShootInternal());
		yield return StartCoroutine(ExitInternal());

        topLevelUI.SetActive(true);

        //Show cannon
        canon.gameObject.SetActive(true);
        canon.ShowCannon();


		OnComplete ();

	}
	
	private void OnComplete()
	{
		if (Complete != null)
			Complete ();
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
	
	public IEnumerator ExitInternal()
	{	
		Animator animator = GetComponent<Animator>();	
		animator.SetTrigger(EXIT_TRIGGER);
		
		yield return null;
		// Polls each frame until layer 0 is in the state named EndState; if that state is never
		// reached, the coroutine, the UI restore and Complete never run.
		while (!animator.GetCurrentAnimatorStateInfo(0).IsName("EndState")) 
			yield return null;
	}
	
	private IEnumerator ShootInternal()
	{
        // Needs at least eight Cannons and four shootingsSound clips. The pairs 3-4, 2-5, 1-6 and
        // 0-7 fire in turn, each followed by a 0.2 second gap.
        Singleton<GameManager>.Instance.PlayFx(shootingsSound[0]);
		yield return StartCoroutine(ShootPair(3, 4));
        yield return new WaitForSeconds(0.2F);
        Singleton<GameManager>.Instance.PlayFx(shootingsSound[1]);
        yield return StartCoroutine(ShootPair(2, 5));
        yield return new WaitForSeconds(0.2F);
        Singleton<GameManager>.Instance.PlayFx(shootingsSound[2]);
        yield return StartCoroutine(ShootPair(1, 6));
        yield return new WaitForSeconds(0.2F);
        Singleton<GameManager>.Instance.PlayFx(shootingsSound[3]);
        yield return StartCoroutine(ShootPair(0, 7));
        yield return new WaitForSeconds(0.2F);

	}
	
	private IEnumerator ShootPair (int i, int j)
	{
		Cannons[i].Shoot();
		Cannons[j].Shoot();

		yield return null;
		// Only the first cannon of the pair is watched, so the pair counts as done when that
		// animator reaches EndState.
		Animator animator =  Cannons[i].GetComponentInChildren<Animator>();
		while (!animator.GetCurrentAnimatorStateInfo(0).IsName("EndState"))
			yield return null;
	}

}
