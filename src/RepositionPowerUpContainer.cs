/*
 * Animates a set of child transforms between two stored poses when a reposition power-up with a
 * matching id is hit. Start snaps every child to the pose for StartPosition. A matching hit pauses
 * the game and plays the sound, and each Update then eases position, Euler rotation and scale from
 * the current pose toward the other one. When progress reaches 1 the children are snapped exactly
 * to the target pose, CurrentPosition flips and the game is unpaused. Hits that arrive while an
 * animation is playing are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class RepositionPowerUpContainer : MonoBehaviour {
	public enum PositionStates
	{
		Position1,
		Position2
	}
	
	private int childCount;
	
	public AudioClip SoundEffect;
	
	/// <summary>
	/// One animated child with its two poses; rotations are Euler angles in degrees, written
	/// through localEulerAngles.
	/// </summary>
	[System.Serializable]
	public struct RTransform
	{
		public Transform Child;
		public Vector3 LocalPosition1;
		public Vector3 LocalRotation1;
		public Vector3 LocalScale1;
		public Vector3 LocalPosition2;
		public Vector3 LocalRotation2;
		public Vector3 LocalScale2;
	}
	
	/// <summary>
	/// The pose the children rest in, or are animating away from; it flips only when an animation
	/// completes.
	/// </summary>
	public PositionStates CurrentPosition;
	public PositionStates StartPosition;
	
	public float RepositionTime = 1f;
	/// <summary>
	/// progress runs from 0 to 1 over one animation, and rate is how much it grows per second.
	/// </summary>
	private float progress;
	private float rate;
	
	public int ContainerID;
		
	private bool isPlaying;
	
	public bool ShowLines = true;
	
	public List<RTransform> Children;
	
	void OnEnable()
	{
		RepositionPowerUp.OnRepositionPowerUpHit += HandleOnRepositionPowerUpHit;
	}
	
	void OnDisable()
	{
		RepositionPowerUp.OnRepositionPowerUpHit -= HandleOnRepositionPowerUpHit;
	}

	void HandleOnRepositionPowerUpHit(int id)
	{
		// Every reposition power-up raises the same event, so only the one carrying this id acts,
		// and isPlaying blocks a restart mid-animation.
		if(ContainerID == id && !isPlaying)
			StartAnimation();
	}
	
	
	void StartAnimation()
	{
		progress = 0;
		// For example, RepositionTime 0.5 gives rate 2, so progress reaches 1 after about half a
		// second.
		rate = 1/RepositionTime;
		Singleton<GameManager>.Instance.SetGamePaused(true);
		isPlaying = true;
		
		Singleton<GameManager>.Instance.PlayFx(SoundEffect);
	}
	
	void Start () {
		// Because of ExecuteInEditMode this can also run in the editor, snapping the children to
		// the start pose there.
		CurrentPosition = StartPosition;
		GetFromCurrentState();
	}
	
	void Update () {
		
		if(isPlaying)
		{
			if(progress < 1f)
			{
				foreach(RTransform child in Children)
				{
					if(child.Child != null)
					{
						if(CurrentPosition == PositionStates.Position1)
						{
							child.Child.transform.localPosition = EaseInOutQuadVector3(child.LocalPosition1, child.LocalPosition2, progress);
							child.Child.transform.localEulerAngles = EaseInOutQuadVector3(child.LocalRotation1, child.LocalRotation2, progress);
							child.Child.transform.localScale = EaseInOutQuadVector3(child.LocalScale1, child.LocalScale2, progress);
						}
						else
						{
							child.Child.transform.localPosition = EaseInOutQuadVector3(child.LocalPosition2, child.LocalPosition1, progress);
							child.Child.transform.localEulerAngles = EaseInOutQuadVector3(child.LocalRotation2, child.LocalRotation1, progress);
							child.Child.transform.localScale = EaseInOutQuadVector3(child.LocalScale2, child.LocalScale1, progress);
						}
					}
				}
				
				// progress grows after sampling, so the first frame shows progress 0 and the last
				// eased frame is below 1; the else branch then writes the exact target values.
				progress += rate * Time.deltaTime;
			}
			else
			{
				progress = 1f;
				foreach(RTransform child in Children)
				{
					if(child.Child != null)
					{
						if(CurrentPosition == PositionStates.Position1)
						{
							child.Child.transform.localPosition = child.LocalPosition2;
							child.Child.transform.localEulerAngles = child.LocalRotation2;
							child.Child.transform.localScale = child.LocalScale2;
						}
						else
						{
							child.Child.transform.localPosition = child.LocalPosition1;
							child.Child.transform.localEulerAngles = child.LocalRotation1;
							child.Child.transform.localScale = child.LocalScale1;
						}
					}
				}
				
				if(CurrentPosition == PositionStates.Position1)
					CurrentPosition = PositionStates.Position2;
				else
					CurrentPosition = PositionStates.Position1;
				
				isPlaying = false;
				// Pairs with the SetGamePaused(true) in StartAnimation.
				Singleton<GameManager>.Instance.SetGamePaused(false);
			}
		}
	}
	
	Vector3 LerpVector3(Vector3 start, Vector3 end, float time)
	{
		// Linear per-component blend, e.g. (0,0,0) to (2,4,0) at 0.5 gives (1,2,0).
		return new Vector3(Mathf.Lerp(start.x, end.x, time), Mathf.Lerp(start.y, end.y, time), Mathf.Lerp(start.z, end.z, time));
	}
	
	Vector3 EaseInOutQuadVector3(Vector3 start, Vector3 end, float time)
	{
		// Each component is eased on its own, so rotations blend Euler angles numerically: 350 to
		// 10 degrees sweeps back through 180 rather than across 0.
		return new Vector3(Utils.easeInOutQuad(start.x, end.x, time), Utils.easeInOutQuad(start.y, end.y, time), Utils.easeInOutQuad(start.z, end.z, time));
	}
	
	void GetFromCurrentState()
	{
		// An empty list returns at once; otherwise every entry must have a Child assigned, since
		// this loop does not skip nulls as Update does.
		if(Children.Count == 0)
			return;
		
		if(CurrentPosition == PositionStates.Position1)
		{
			for(int i=0; i < Children.Count; i++)
			{
				Children[i].Child.localPosition = Children[i].LocalPosition1;
				Children[i].Child.localEulerAngles = Children[i].LocalRotation1;
				Children[i].Child.localScale = Children[i].LocalScale1;
			}
		}
		else
		{
			for(int i=0; i < Children.Count; i++)
			{
				Children[i].Child.localPosition = Children[i].LocalPosition2;
				Children[i].Child.localEulerAngles = Children[i].LocalRotation2;
				Children[i].Child.localScale = Children[i].LocalScale2;
			}
		}
	}
}
