/*
 * Textures a ball by loading the texture named after its id into the mesh material. It then
 * instantiates a help-icon prefab as a child of the ball and hands the ball's model to that icon's
 * controller. Both steps run on every call, so each prepared ball gets its own icon.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.NineBall;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls.BallSpawner
{
	public class Prepare9Ball : IPrepareBall
	{
		public void PrepareBall(GameObject ballObject, BallModel ballModel)
		{
			ballObject.GetComponentInChildren<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("DynamicTextures/Balls/" + ballModel.Id));
			AddHelpIcon(ballObject, ballModel);
		}

		private void AddHelpIcon(GameObject ballObject, BallModel ballModel)
		{
			GameObject helpIcon = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Table/Multiplayer/9Ball/HelpIconNextBall"));
			helpIcon.transform.parent = ballObject.transform;
			// Offsets the icon slightly along negative local z from the ball's centre.
			helpIcon.transform.localPosition = new Vector3(0, 0, -0.1f);

			HelpIconNextBallController controller = helpIcon.GetComponent<HelpIconNextBallController>();
			// The controller needs the model to know which ball it belongs to.
			controller.BallModel = ballModel;
		}
	}
}
