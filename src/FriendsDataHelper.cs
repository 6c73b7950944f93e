using System;
using System.Collections.Generic;
using Facebook;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class FriendsDataHelper {
	private static readonly FriendsDataHelper instance = new FriendsDataHelper();

	private List<FacebookUser> playerFriends = new List<FacebookUser>();
	private List<FacebookUser> invitableFriends = new List<FacebookUser>();
	private string loadedFriendsData;

	public static FriendsDataHelper Instance {
		get { return instance; }
	}

	private List<FacebookUser> PlayerFriends {
		get {
			string friendsData = UserData.GetValueStr("friends_data", null);
			if (friendsData != loadedFriendsData) {
				loadedFriendsData = friendsData;
				playerFriends = new List<FacebookUser>();
				if (!string.IsNullOrEmpty(friendsData)) {
					try {
						playerFriends = JsonConvert.DeserializeObject<List<FacebookUser>>(friendsData) ?? playerFriends;
					}
					catch (Exception e) {
						Debug.Log("FriendsDataHelper - ERROR Deserializing. Reason: " + e.Message);
					}
				}
			}
			return playerFriends;
		}
	}

	public FacebookUser GetFriend(string facebookId) {
		FacebookUser friend = PlayerFriends.Find(user => user.FacebookId == facebookId);
		if (friend == null) {
			friend = invitableFriends.Find(user => user.FacebookId == facebookId);
		}
		return friend;
	}

	public List<FacebookUser> GetPlayerFriends(Predicate<FacebookUser> filter) {
		return PlayerFriends.FindAll(filter);
	}

	public List<FacebookUser> GetNonPlayerFriends(Predicate<FacebookUser> filter) {
		return invitableFriends.FindAll(filter);
	}

	public void UpdateInvitableFriends() {
		FBMoon.API("/me/invitable_friends?fields=id,name,picture", HttpMethod.GET, result => {
			if (result == null || !string.IsNullOrEmpty(result.Error)) {
				return;
			}

			List<FacebookUser> friends = new List<FacebookUser>();
			try {
				foreach (JToken friend in JObject.Parse(result.Text)["data"]) {
					FacebookUser user = new FacebookUser((string)friend["id"], (string)friend["name"]);
					user.IsInvitableFriend = true;
					user.ImageUrl = (string)friend.SelectToken("picture.data.url");
					friends.Add(user);
				}
			}
			catch (Exception e) {
				Debug.Log("UpdateInvitableFriends - ERROR Parsing. Reason: " + e.Message);
				return;
			}

			invitableFriends = friends;
			UserData.SetValue("fb_nonapp_friends_num", invitableFriends.Count, true);
		});
	}
}
