/*
 * Holds the drag state flags and the two drag areas for ball placement. On move id 0 the base area
 * applies, and on every later move the general area applies. Whether a given ball may be dragged
 * is delegated to the injected policy.
 */
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class DragModel
	{
		[Inject]
		public TableModel TableModel {get; set;}

		[Inject]
		public IDragPolicy DragPolicy { get; set; }

		public IDragArea BaseDragArea { get; set; }

		public IDragArea DragArea { get; set; }

		public NotifiableValue<bool> CanDrag;
		public NotifiableValue<bool> IsBallBeingDragged;
		public NotifiableValue<bool> DisplayIndicator;

		public DragModel ()
		{
			CanDrag = new NotifiableValue<bool> (false);
			IsBallBeingDragged = new NotifiableValue<bool> (false);
			DisplayIndicator = new NotifiableValue<bool> (false);
		}

		public IDragArea GetDragArea ()
		{
			if (TableModel.GameMoveId == 0)
				return BaseDragArea;

			return DragArea;
		}

		public bool CanBallBeDragged (BallModel ballModel)
		{
			return DragPolicy.CanBallBeDragged (ballModel);
		}
	}
}
