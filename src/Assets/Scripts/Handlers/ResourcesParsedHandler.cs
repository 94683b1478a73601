/*
 * Invokes the inherited parameterless mAction from OnResourcesParsed when it is set.
 */
using UnityEngine;

public class ResourcesParsedHandler : BaseHandler<ResourcesParsedAction>
{
	#region implemented abstract members of BaseHandler
		public void OnResourcesParsed ()
		{
			if(mAction != null)
				mAction();
		}
	#endregion	
}
