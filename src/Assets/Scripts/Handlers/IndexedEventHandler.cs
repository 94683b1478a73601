/*
 * Forwards an integer index to the inherited Action<int> mAction, and does nothing while it is
 * null.
 */
using UnityEngine;
using System;

[AddComponentMenu ("FC/Handlers/Indexed Event Handler")]
public class IndexedEventHandler : BaseHandler<Action<int>>
{
		#region implemented abstract members of BaseHandler

		public void OnIndexedEventOccur(int index)
		{
				if (mAction != null)
						mAction (index);
		}

		#endregion
}
