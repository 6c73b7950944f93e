/*
 * Pools shred objects and counts how many are out. GetShred instantiates only when the pool is
 * empty; callers must activate what they get. RecycleShred deactivates an object and pools it
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

public class SplitingPowerUpHelper : MonoBehaviour
{
	private List<GameObject> shredsPool;
	private int activeShreds;
	
	public int ActiveShreds
	{
		get
		{
			return this.activeShreds;
		}
	}
	
	void Awake()
	{
		this.shredsPool = new List<GameObject>();
	}
	
	public GameObject GetShred(GameObject shredPrefab)
	{
		if (shredsPool.Count == 0)
		{
			this.shredsPool.Add(Instantiate(shredPrefab, Vector3.zero, Quaternion.identity) as GameObject);
		}
		
		GameObject shred = this.shredsPool[0];
		this.shredsPool.RemoveAt(0);
		
		this.activeShreds++;

		return shred;
	}
	
	public void RecycleShred(GameObject obj)
	{
		obj.SetActive(false);
		this.shredsPool.Add(obj);
		this.activeShreds--;
	}
}
