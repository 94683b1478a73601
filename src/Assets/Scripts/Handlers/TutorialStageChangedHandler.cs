/*
 * Passes the new TutorialStages value to the inherited mAction, and does nothing while it is null.
 */
using UnityEngine;

[AddComponentMenu ("FC/Handlers/TutorialStageChangedHandler")]
public class TutorialStageChangedHandler : BaseHandler<TutorialStageChangedAction>
{
	#region implemented abstract members of BaseHandler
		public void OnTutorialStageChanged (TutorialStages stage)
		{
			if(mAction != null)
				mAction(stage);
		}
	#endregion	
}
