using Assets.Scripts.Billiards.Modules.Lobby.StateAnimation;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup
	{
	public class CupStateAnimation : StrangeBehaviour,IStateAnimation
		{
		public CanvasGroup[] canvasGroups;

		public void Open()
		{
			DOVirtual.DelayedCall(0f, delayedOpen, ignoreTimeScale: true);
		}

		void delayedOpen()
		{
			int cnt = 0;
			// let's move the canvasgroups slowly to the right and fade them.

			foreach (var canvasGroup in canvasGroups)
			{
				float delay = 0.1f * cnt;

				var localCGGroup = canvasGroup;

				//cancel any not finished animations

				localCGGroup.DOKill();

				// let's be tricky to get the position of the local canvas group.
				float localPos = localCGGroup.transform.localPosition.x;

				// so now if we set that thing to x - 100 if we move that back to the original x.
				localCGGroup.transform.localPosition += new Vector3(-100, 0, 0);
				localCGGroup.transform.DOLocalMoveX(localPos, 0.3f);

				// let's delay and activeate the fade back to 1 alpha.


				DOTween.To(()=> localCGGroup.alpha, x=> localCGGroup.alpha = x, 1f, 0.3f).SetDelay(delay);

				cnt++;
			}
		}

		public void Close()
		{
			foreach (var canvasGroup in canvasGroups) // a hard reset should be fine here.
			{
				var localCGGroup = canvasGroup;

				localCGGroup.alpha = 1f;
				localCGGroup.DOKill();
				DOTween.To(()=> localCGGroup.alpha, x=> localCGGroup.alpha = x, 0f, 0.3f).SetTarget(localCGGroup);
			}
		}
		}
	}
