/*
 * Manages the stack of profile pictures at one map level: the player's own profile and profiles of
 * friends on that level. Each added profile is parented under this controller, offset and sorted
 * behind the one before, and tapping fans the stack out or back in. When a level unlocks, the
 * player's profile glides to the target level's controller, which clears its stack, adopts the
 * profile and reloads friends. The static MoveAnimInProgress flag is shared by every instance and
 * stays set until that handover ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MapFriendsController : MonoBehaviour 
{
	const int BaseOrder= -100;
	public GameObject ProfilePrefab;
	bool isOpen = false;
	bool inTransition = false;
	
	static bool moveAnimInProgress = false;
	public static bool MoveAnimInProgress
	{
		get { return moveAnimInProgress; }
	}
	
	int _level;
	MAButton friendsButton;
	public Collider Collider;
	
	public System.Collections.Generic.List<GameObject> FriendProfiles;
	UnityEngine.Vector2 marginBetweenProfilesRight = new Vector2(-0.1f, 0.06f);
	UnityEngine.Vector2 marginBetweenProfilesLeft = new Vector2(0.10f, 0.06f);
	
	public GameObject MyProfile;
	
	void OnEnable()
	{
		friendsButton = GetComponent<MAButton>();
		
		friendsButton.OnClicked += HandleOnClicked;
	}
	
	void OnDisable()
	{
		friendsButton.OnClicked -= HandleOnClicked;
	}
	
	public void BeginUnlock()
	{
		moveAnimInProgress = true;
	}
	
	void HandleOnClicked (GameObject gameObject)
	{
		// Clicks during a fan animation are ignored, and the button stays disabled until it
		// finishes.
		if(!inTransition)
		{
			if(isOpen)
			{
				friendsButton.Enabled = false;
				StartCoroutine(MoveProfileImages(-1));
			}
			else
			{
				friendsButton.Enabled = false;
				StartCoroutine(MoveProfileImages(1));
			}
		}
	}
	
	public void SetLevel(int level)
	{
		_level = level;
	}
	
	public void UpdateFriendImages()
	{
		var friendList = ScoresDataHelper.Instance.GetFriendsOnLevel(_level);
		
		if(friendList != null)
		{
			foreach(var friend in friendList)
			{
				// A placeholder is added at once so the stack order is kept; the image fills in
				// when the async fetch returns.
				GameObject friendObject = AddProfile(null);
				
				SocialManager.Instance.GetImage(friend.FacebookId, (sprite, userObject) =>
                    {
                        UpdateImage(friendObject, sprite);
                    }, null, 65, 60);
			}
		}
	}
	
	public void MoveProfileToLevel(int level)
	{
		// Past the last level nothing is animated, and the unlock is applied to the level before.
		// Single throws unless exactly one MapLevel matches.
		if(level <= GameManager.Instance.MaxLevel)
		{
			StartCoroutine(MoveToNextLevel(level));
		}
		else
		{
			MapLevel[] mapLevels = FindObjectsOfType<MapLevel>();
			var targetLevel = mapLevels.Where(ml => ml.Level == level - 1).Single();
			
			AfterPlayerMove(targetLevel);
		}
	}
	
	IEnumerator MoveToNextLevel(int level)
	{
		moveAnimInProgress = true;
		MapLevel[] mapLevels = FindObjectsOfType<MapLevel>();
		MapLevel targetLevel = mapLevels.Where(ml => ml.Level == level).Single();
		MapFriendsController container = targetLevel.GetComponentInChildren<MapFriendsController>();
		
		yield return StartCoroutine(SmoothMove(MyProfile, container.transform.position, 1f));
		
		AfterPlayerMove(targetLevel);
	}
	
	public void AfterPlayerMove(MapLevel targetLevel)
	{
		targetLevel.GetComponent<Animator>().enabled = true;
		targetLevel.GetComponent<Animator>().SetTrigger("UnlockLevel");
			
		var container = targetLevel.GetComponentInChildren<MapFriendsController>();
		// Clearing first destroys the target's old profiles and resets it to closed, so MyProfile
		// becomes its first entry at zero offset.
		container.ClearProfiles();
		container.AddProfileObject(MyProfile);
		container.UpdateFriendImages();
		FriendProfiles.Remove(MyProfile);
		
		MyProfile = null;
		moveAnimInProgress = false;
	}
	
	IEnumerator MoveProfileImages(int direction)
	{
		inTransition = true;
		
		// Profile i moves by i*(0.2, 0.55), with x mirrored on the right half and the whole offset
		// reversed when closing, so profile 0 stays put. Starts are staggered by i*0.01 s, and
		// only the last move is awaited. With an empty list only the open state flips.
		for (int i = 0; i < FriendProfiles.Count; i++) {
			GameObject obj = FriendProfiles[i];
			yield return new WaitForSeconds(i*0.01f);
			
			Coroutine coroutine;
			//Left
			if(transform.position.x <= 0)
			{
				coroutine = StartCoroutine(SmoothMove(obj, obj.transform.position + new Vector3(i*0.2f, i*0.55f, 0f)*direction, 0.25f));
			}
			else
			{
				coroutine = StartCoroutine(SmoothMove(obj, obj.transform.position + new Vector3(i*-0.2f, i*0.55f, 0f)*direction, 0.25f));
			}
			
			if(i+1 == FriendProfiles.Count)
			{
				yield return coroutine;
			}
		}
		
		isOpen = !isOpen;
		friendsButton.Enabled = true;
		inTransition = false;
	}
	
	IEnumerator SmoothMove(GameObject obj, Vector3 endpos, float seconds) 
	{
		float t= 0.0f;
		var startpos = obj.transform.localPosition;
		// endpos arrives in world space and is converted into this controller's local space to
		// match localPosition.
		endpos = transform.InverseTransformPoint(endpos);
		
		while(t <= 1.0f)
		{
			t += Time.deltaTime/seconds;
			if(obj != null)
			{
				// t can pass 1 on the last frame; SmoothStep clamps it, so the profile lands
				// exactly on endpos.
				obj.transform.localPosition = Vector3.Lerp(startpos, endpos, Mathf.SmoothStep(0f, 1f, t));
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	public GameObject AddSelfProfile(Sprite spriteProfile)
	{
		if(MyProfile == null)
		{
			MyProfile = AddProfile(spriteProfile);
		}
		
		return MyProfile;
	}
	
	public GameObject AddProfile(Sprite spriteProfile)
	{
		GameObject profile = Instantiate(ProfilePrefab) as GameObject;
		if(spriteProfile != null)
		{
			profile.GetComponent<MapProfile>().ProfileImage.GetComponent<SpriteRenderer>().sprite = spriteProfile;
		}
		AddProfileObject(profile);
		
		Collider.enabled = true;
		return profile;
	}
	
	public void AddProfileObject(GameObject profile)
	{
		if(profile == null)
		{
			return;
		}
		
		profile.transform.parent = this.transform;
		profile.transform.localScale = Vector3.one;
		
		//Left
		if(transform.position.x <= 0)
		{
			// The offset grows with the index: on the left, the third profile (Count 2) sits at
			// (0.2, 0.12).
			profile.transform.localPosition = FriendProfiles.Count * marginBetweenProfilesLeft;	
		}
		else
		{
			profile.transform.localPosition = FriendProfiles.Count * marginBetweenProfilesRight;
		}
		
		// With Count 0 the image gets -101 and the box -100; with Count 1 they get -103 and -102.
		// Earlier profiles draw above later ones, and each box draws above its own image.
		var order = -2*FriendProfiles.Count;
		
		profile.GetComponent<MapProfile>().ProfileImage.GetComponent<SpriteRenderer>().sortingOrder = order - 1 + BaseOrder;
		profile.GetComponent<MapProfile>().MapProfileBox.GetComponent<tk2dSprite>().SortingOrder = order + BaseOrder;
		
		FriendProfiles.Add(profile);
	}
	
	public void UpdateImage(GameObject profileObject, Sprite spriteProfile)
	{
		// Contains drops images that arrive after their profile was cleared or moved out of this
		// stack.
		if(profileObject != null && spriteProfile != null && FriendProfiles.Contains(profileObject))
		{
			profileObject.GetComponent<MapProfile>().ProfileImage.GetComponent<SpriteRenderer>().sprite = spriteProfile;
		}
	}
	
	public void ClearProfiles()
	{
		isOpen = false;
		MyProfile = null;
		
		if(FriendProfiles.Count > 0)
		{
			for(int i=FriendProfiles.Count -1; i>=0; i--)
			{
				Destroy(FriendProfiles[i]);
			}
		}

		FriendProfiles.Clear();		
	}
}
