/*
 * Base for decorators: forwards PrepareBall to an injected inner IPrepareBall, so subclasses can
 * call base and then add their own work.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Balls.BallSpawner
{
	public class PrepareBallDecorator : IPrepareBall
	{
		[Inject]
		public IPrepareBall PrepareBallToDecorate { get; set; }

		public virtual void PrepareBall(GameObject ballObject, BallModel ballModel)
		{
			// With no inner preparer injected, the call does nothing.
			if (PrepareBallToDecorate != null)
			{
				PrepareBallToDecorate.PrepareBall(ballObject, ballModel);
			}
		}
	}
}
