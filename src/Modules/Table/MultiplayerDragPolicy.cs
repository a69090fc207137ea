/*
 * Allows dragging only for ball id 0; every other id is refused.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table
{
	public class MultiplayerDragPolicy : IDragPolicy
	{
		public bool CanBallBeDragged (BallModel ballModel)
		{
			if (ballModel.Id == 0)
				return true;

			return false;
		}
	}
}
