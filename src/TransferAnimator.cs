/*
 * Animates a transfer. Transfer spawns amount copies of Origin, one every 0.06 s. Each copy
 * reports its 1-based index to the progress callback, flies to Target over 0.8 s and is destroyed.
 * 0.8 s after the last copy lands, the finished callback runs once through EndTransfer.
 */
using System.Collections;
using UnityEngine;

public class TransferAnimator : MonoBehaviour
{
	public delegate void AnimFinishedDelegate();
	public delegate void AnimProgressDelegate(int position, int total);
	
	public Sprite TransferSprite;
	public GameObject Origin;
	public GameObject Target;
	
	private const float AnimationTimeInSeconds = 0.8f;
	private const float SpwanDelayInSeconds = 0.06f;
	private const float EndDelayInSeconds = 0.8f;
	
	/// <summary>
	/// Kept so EndTransfer can invoke it once and clear it; a new Transfer replaces it.
	/// </summary>
	private AnimFinishedDelegate animFinishedDele;
	
	void OnEnable()
	{
		Origin.SetActive(false);
		Target.SetActive(false);
	}
	
	public void Transfer( int amount, AnimProgressDelegate animProgressDelegate, AnimFinishedDelegate animFinishedDelegate)
	{
		animFinishedDele = animFinishedDelegate;
		StartCoroutine(BeginTransfer( amount, animProgressDelegate, animFinishedDelegate));
	}
	
	public void EndTransfer()
	{
		if(animFinishedDele != null)
		{
			animFinishedDele();
			animFinishedDele = null;
		}
	}
	
	IEnumerator BeginTransfer( int amount, AnimProgressDelegate animProgressDelegate, AnimFinishedDelegate animFinishedDelegate)
	{
	    // An amount of zero or less spawns nothing, so the finished callback never runs.
	    for (int i = 0; i < amount; i++)
	    {	        
			GameObject item = Instantiate( Origin ) as GameObject;
			item.SetActive(true);
			item.transform.position = Origin.transform.position;
			item.transform.parent = Origin.transform.parent;
			item.layer = Origin.layer;
			SpriteRenderer renderer = item.GetComponent<SpriteRenderer>();
			renderer.sprite = TransferSprite;

			StartCoroutine(AnimateItem(item, (i +1), amount, animProgressDelegate, animFinishedDelegate));
			
			yield return new WaitForSeconds(SpwanDelayInSeconds);
		}
	}
	
	IEnumerator AnimateItem( GameObject item, int progress, int total, AnimProgressDelegate animProgressDelegate, AnimFinishedDelegate animFinishedDelegate)
	{
		if( animProgressDelegate != null)
		{
			animProgressDelegate(progress, total);
		}
		
    	for(float f = 0f; f < AnimationTimeInSeconds; f += Time.deltaTime)
		{
			item.transform.position = Vector3.Lerp(Origin.transform.position, Target.transform.position, f/AnimationTimeInSeconds);
    		yield return 0;
		}
		
    	item.SetActive(false);
    	Destroy(item);

		yield return new WaitForSeconds(EndDelayInSeconds);
		
		// Only the copy whose index equals the total ends the transfer.
		if(progress==total)
		{
			EndTransfer();
		}
	}
}
