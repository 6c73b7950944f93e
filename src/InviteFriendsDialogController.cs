/*
 * Picks the invite-friends variant to show: the IpadController one on an iPad or a device without
 * telephony, the DefaultController one otherwise, and always disables the other.
 */
using UnityEngine;

public class InviteFriendsDialogController : MonoBehaviour
{
    public InviteFriendsController DefaultController;
    public InviteFriendsController IpadController;

    private void Start()
    {
        if (UIUtils.IsIpad() || !PlatformHelper.HasTelephony())
        {
            IpadController.gameObject.SetActive(true);
            DefaultController.gameObject.SetActive(false);
        }
        else
        {
            IpadController.gameObject.SetActive(false);
            DefaultController.gameObject.SetActive(true);
        }
    }
}
