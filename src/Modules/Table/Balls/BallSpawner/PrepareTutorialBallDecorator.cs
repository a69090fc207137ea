/*
 * Runs the wrapped preparer first and then adds a pulsing highlight prefab as a child centred on
 * the ball. It gives the highlight's controller both the ball object and its model. A highlight is
 * added for every ball passed in.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls.BallSpawner
{
	public class PrepareTutorialBallDecorator : PrepareBallDecorator
	{
		public override void PrepareBall(GameObject ballObject, BallModel ballModel)
		{
			// The base call runs first, so the inner preparer's texture and children are in place
			// before the highlight is added.
			base.PrepareBall(ballObject, ballModel);

			GameObject highlight = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Table/Shared/PulsingBallHighlight"));

			highlight.transform.SetParent(ballObject.transform, true);
			highlight.transform.localPosition = new Vector3(0f, 0f, 0f);

			PulsingBallHighlightController controller = highlight.GetComponent<PulsingBallHighlightController>();
			controller.BallObject = ballObject;
			controller.BallModel = ballModel;
		}
	}
}
