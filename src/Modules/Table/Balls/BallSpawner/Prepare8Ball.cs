/*
 * Textures a ball by loading DynamicTextures/Balls/ plus the model's Id from Resources and setting
 * it as _MainTex on the first MeshRenderer in the ball's hierarchy.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls.BallSpawner
{
	public class Prepare8Ball : IPrepareBall
	{
		public void PrepareBall(GameObject ballObject, BallModel ballModel)
		{
			ballObject.GetComponentInChildren<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("DynamicTextures/Balls/" + ballModel.Id));
		}
	}
}
