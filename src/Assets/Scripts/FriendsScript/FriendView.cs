/*
 * Fills one friend slot with the friend's name, level and avatar sprite, and on a tap asks the
 * friends panel to send the current gift to that friend. Reset clears the slot and unhooks the tap
 * handler; it runs on disable and at the start of each Setup.
 */
using UnityEngine;
using Framework;

public class FriendView : MonoBehaviour
{
    public SpriteText friendName;
    public SpriteText friendLevel;
    [HideInInspector]
    public SpriteBase friendImage;
    Framework.FriendData friendData;
    /// <summary>
    /// This flag blocks repeat sends: once a tap sets it, it stays set until the next Setup.
    /// </summary>
    bool tapped = false;
    private Vector3 localPosOfFriend = new Vector3(0f, 25f, 0.1f);

    public void Setup(Framework.FriendData friendData)
    {
        Reset();
        tapped = false;
        this.friendData = friendData;
        friendName.Text = friendData.getName();
        friendLevel.Text = friendData.getLevel().ToString();
        // The avatar size comes from the resource parser, and the sprite is then parented under
        // this slot at a fixed local offset.
        friendImage = friendData.getAvatarSprite(GS.resourceParser.GiftAvatarWidth, GS.resourceParser.GiftAvatarHeight);
        
        friendImage.transform.parent = transform;
        friendImage.transform.localPosition = localPosOfFriend;
        GetComponent<TapReceiver>().tapAction = new TapAction(Tap);
    }

	public void Reset()
    {
        if (friendImage)
        {
            Destroy(friendImage.gameObject);
        }

        if (friendName)
        {
            friendName.Text = string.Empty;
        }

        if (friendLevel)
        {
            friendLevel.Text = string.Empty;
        }

        friendData = null;

        GetComponent<TapReceiver>().tapAction = null;
    }

    void OnDisable()
    {
        Reset();
    }

    private void Tap(Vector2 pos)
    {
        if (Utility.MCObjName(pos) == name && !FriendsPanel.Instance.existWarningDialog && !tapped)
        {
            tapped = true;
            FriendsPanel.Instance.SendGiftTo(friendData.getDbId());
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.TransformPoint(localPosOfFriend), 3.0f);
    }
}
