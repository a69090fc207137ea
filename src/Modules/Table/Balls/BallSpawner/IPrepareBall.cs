/*
 * Contract taking a ball's GameObject together with its BallModel, returning nothing.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls.BallSpawner
{
	public interface IPrepareBall
	{
		void PrepareBall(GameObject ballObject, BallModel ballModel);
	}
}
