/*
 * Passes the new avatar Texture2D to the inherited mAction if one is registered.
 */
using UnityEngine;

[AddComponentMenu ("FC/Handlers/PlayerAvatarChangedHandler")]
public class PlayerAvatarChangedHandler : BaseHandler<PlayerAvatarChangedAction>
{
	#region implemented abstract members of BaseHandler
		public void OnPlayerAvatarChanged (Texture2D pTexture)
		{
			if(mAction != null)
				mAction(pTexture);
		}
	#endregion	
}
