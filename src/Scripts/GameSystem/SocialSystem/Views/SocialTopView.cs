/*
 * Shows one friend's level, name and avatar. Setup stores the friend, fills whichever texts are
 * assigned, and creates an avatar sprite parented here at imagePosition. ResetView destroys the
 * avatar, clears the texts and forgets the friend. UpdateImage rebuilds the avatar only when the
 * trimmed id matches the current friend's Facebook id, and the red gizmo marks imagePosition in
 * the editor.
 */
using UnityEngine;
using Framework;

public class SocialTopView : MonoBehaviour {

	[HideInInspector]
	public GameObject imageView = null;

	public Vector3 imagePosition = new Vector3(0.0f, 0.0f, -0.4f);
	//can be null
	public SpriteText levelText;
	//can be null
	public SpriteText nameText;

	private FriendData currentFriendData;

	public void Setup(FriendData friendData)
	{
		currentFriendData = friendData;

		if (levelText) levelText.Text = friendData.getLevel().ToString();
		if (nameText) nameText.Text = friendData.getName();

		// Setup doesn't remove an earlier avatar, so reset the view first, as SocialTopPanel does.
		imageView = friendData.getAvatarSprite(GS.resourceParser.SocialAvatarWidth, GS.resourceParser.SocialAvatarHeight).gameObject;
		imageView.transform.parent = transform;
		imageView.transform.localPosition = imagePosition;
		
	}

	public void ResetView()
	{
		if (imageView)
		{
			Destroy(imageView);
		}
		
		if (levelText)
		{
			levelText.Text = string.Empty;
		}
		
		if (nameText)
		{
			nameText.Text = string.Empty;
		}

		currentFriendData = null;
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.TransformPoint(imagePosition), 3.0f);
	}

	public void UpdateImage(string id)
	{
		if (currentFriendData != null && currentFriendData.getFbId() == id.Trim())
		{
			if (imageView)
			{
				Destroy(imageView);
			}
			
			imageView = currentFriendData.getAvatarSprite(GS.resourceParser.AvatarSizeVar.Widht, GS.resourceParser.AvatarSizeVar.Height).gameObject;
			imageView.transform.parent = transform;
			imageView.transform.localPosition = imagePosition;
		}
	}
}
