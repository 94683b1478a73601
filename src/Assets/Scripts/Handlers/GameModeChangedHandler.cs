/*
 * Hands the old and new GameMode, in that order, to the inherited mAction when one is set.
 */
using UnityEngine;

[AddComponentMenu ("FC/Handlers/GameModeChangedHandler")]
public class GameModeChangedHandler : BaseHandler<GameModeChangedAction>
{
	#region implemented abstract members of BaseHandler
		public void OnGameModeChanged (GameMode pOldGameMode, GameMode pNewGameMode)
		{
			if(mAction != null)
				mAction(pOldGameMode, pNewGameMode);
		}
	#endregion	
}
