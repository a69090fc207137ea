/*
 * Dresses a snooker ball. Outside the TRAINING state it parents a tangent-line prefab to the ball.
 * Ids below 7 get their own numbered snooker texture and, outside TRAINING, a selection-view
 * prefab, while ids 7 and above share the snooker/7 texture. The state is read from the injected
 * AppStateModel on every call.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls.BallSpawner
{
	public class PrepareSnookerBall : IPrepareBall
	{
		[Inject]
		public AppStateModel AppStateModel { get; set; }
		
		public void PrepareBall(GameObject ballObject, BallModel ball_model)
		{
			if (AppStateModel.FSM.CurrentState != AppStates.TRAINING)
			{
				GameObject instance = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Table/Shared/Snooker/TangentLine"));
				// SetParent with true keeps the world transform, but the local position and scale
				// set next override it.
				instance.transform.SetParent(ballObject.transform, true);
				// The -10 is in the ball's local space, so it is scaled by the ball's own scale.
				instance.transform.localPosition = new Vector3(0f, 0f, -10);
				instance.transform.localScale = new Vector3(3f, 3f, 3f);
			}
			
			// Example: id 3 loads snooker/3 and, outside training, gets the select view; id 9
			// loads snooker/7 and gets no select view.
			if (ball_model.Id < 7)
			{
				ballObject.GetComponentInChildren<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("DynamicTextures/Balls/snooker/" + ball_model.Id));
				if (AppStateModel.FSM.CurrentState != AppStates.TRAINING)
				{
					GameObject selectInstance = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Table/Shared/SelectBallView"));
					selectInstance.transform.SetParent(ballObject.transform, true);
					selectInstance.transform.localPosition = new Vector3(0f, 0f, -10);
					selectInstance.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
				}
			}
			else
			{
				ballObject.GetComponentInChildren<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("DynamicTextures/Balls/snooker/7"));
			}
		}
	}
}
