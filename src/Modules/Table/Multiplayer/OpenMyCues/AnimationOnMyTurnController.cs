/*
 * On each StartTurnSignal, tweens its local X over half a second: back to the rest position on the
 * local player's turn, or out by moveY otherwise. The listener is added in StartAfterPool and
 * removed in OnReturnToPool.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.OpenMyCues
{
	public class AnimationOnMyTurnController: StrangeBehaviour, IPoolableBehaviour
	{
		[SerializeField]
		private float moveY = 50f;

		private Vector3 basePosition;

		[Inject]
		public StartTurnSignal ChangePlayerTurnSignal { get; set; }

		[Inject]
		public TableModel TableModel { get; set; }

		//Implementation of IPoolableBehaviour
		public void StartAfterPool()
		{
			ChangePlayerTurnSignal.AddListener (OnPlayerChange);

			// Both tweens measure from this position, so it must be taken while the object is at
			// rest.
			basePosition = transform.localPosition;
		}

		public void OnReturnToPool()
		{
			ChangePlayerTurnSignal.RemoveListener (OnPlayerChange);
		}


		void OnPlayerChange(int id)
		{
			if (TableModel.IsMyTurn ())
				AnimationOut ();
			else
				AnimationIn ();
		}

		void AnimationIn()
		{
			transform.DOLocalMoveX (basePosition.x + moveY, 0.5f);
		}

		void AnimationOut()
		{
			transform.DOLocalMoveX (basePosition.x, 0.5f);
		}
	}
}
