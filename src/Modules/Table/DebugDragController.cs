/*
 * Only holds a reference to a debug drag toggle and has no behaviour of its own.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table
{
	public class DebugDragController : StrangeBehaviour 
	{
		public Toggle debugDragToggle;
	}
}
