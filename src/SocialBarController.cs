using UnityEngine;

public class SocialBarController : MonoBehaviour
{

    public MAButton SendLives;

    public MAButton InviteFriends;

    public MAButton GooglePlayServices;

    public MAButton FacebookInbox;

}
