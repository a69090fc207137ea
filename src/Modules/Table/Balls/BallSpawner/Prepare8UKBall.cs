/*
 * Picks a texture for a non-white ball by its id and loads it from Resources into the mesh
 * material's _MainTex slot. Id 8 gets the texture named after its own id, ids listed in red share
 * the snooker/7 texture, and every other id shares snooker/1.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls.BallSpawner
{
	public class Prepare8UKBall : IPrepareBall
	{
		/// <summary>
		/// Membership decides the second branch; an id of 0, or any id above 8, falls through to
		/// the else.
		/// </summary>
		static private List<int> red = new List<int>(){1,2,3,4,5,6,7};

		public void PrepareBall(GameObject ballObject, BallModel ball_model)
		{
			if (ball_model.Id == 8)
			{
				// Reading .material gives this renderer its own material instance, so the texture
				// change does not reach other balls that share the prefab's material.
				ballObject.GetComponentInChildren<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("DynamicTextures/Balls/" + ball_model.Id));
			}
			else if (red.Contains(ball_model.Id))
			{
				ballObject.GetComponentInChildren<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("DynamicTextures/Balls/snooker/7"));
			}
			else
			{
				ballObject.GetComponentInChildren<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("DynamicTextures/Balls/snooker/1"));
			}
		}
	}
}
