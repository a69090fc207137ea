/*
 * One frame after Start, sets the ScrollRect's horizontal position from the number of children in
 * its HorizontalLayoutGroup.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
	public class GameModeScrollerBehaviour : StrangeBehaviour
	{
		protected override void Start ()
		{
			base.Start ();

			StartCoroutine(SetInitialScrollerPosition());
		}

		IEnumerator SetInitialScrollerPosition()
		{
			// Yielding null delays the child count and position until the next frame.
			yield return null;

			var scrollRect = GetComponent<ScrollRect>();
			int childCount = GetComponentInChildren<HorizontalLayoutGroup>().transform.childCount;

			// Odd counts use 1.5 / count, e.g. 5 children give 0.3. Even counts use 1 / (count -
			// 1), e.g. 4 children give about 0.333.
			if(childCount % 2 == 1) {
				scrollRect.horizontalNormalizedPosition = 1.5f / childCount;
			} else {
				scrollRect.horizontalNormalizedPosition = 1.0f / (childCount- 1);
			}
		}
	}
}
