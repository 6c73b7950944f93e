using UnityEngine;

public class InboxOutboxItem : MonoBehaviour
{
    public enum ItemType
    {
        Life,
        Balls,
        WorldUnlock
    }

    public ItemType Type;
    public string FriendId;
    public GameObject WindowGameObject;
    public SocialRequest Request;

    public tk2dTextMesh NameText;
    public SpriteRenderer FriendImageRenderer;
    public GameObject CheckV;
    public MAButton SelectButton;

    private bool selected;

    public string FriendName
    {
        get { return NameText.text; }
        set
        {
            NameText.text = value;
            NameText.Commit();
        }
    }

    public Sprite FriendImage
    {
        set { FriendImageRenderer.sprite = value; }
    }

    public bool Selected
    {
        get { return selected; }
        set
        {
            selected = value;
            CheckV.SetActive(value);
        }
    }

    private void OnEnable()
    {
        SelectButton.OnClicked += HandleSelectClicked;
    }

    private void OnDisable()
    {
        SelectButton.OnClicked -= HandleSelectClicked;
    }

    private void HandleSelectClicked(GameObject sender)
    {
        Selected = !Selected;
        if (WindowGameObject != null)
        {
            WindowGameObject.GetComponent<InboxPopup>().CheckIfAllChecked();
        }
    }
}
