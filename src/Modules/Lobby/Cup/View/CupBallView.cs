/*
 * Shows which balls remain in a cup match. Ball images are indexed by their GameObject names
 * parsed as integers, and SetActiveBalls turns on only the listed IDs. The view starts hidden, and
 * InvertBallPositions swaps which ball group sits on the left.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.View
{
	public class CupBallView : MonoBehaviour
	{
		public Image[] balls;
		public CanvasGroup mainCanvas;
		public GameObject wholeBallsGroup;
		public GameObject halfBallsGroup;

		private Dictionary<int, Image> ballImages = new Dictionary<int, Image>();

		public void Start()
		{
			foreach (var ball in balls)
			{
				// Convert.ToInt32 throws if a ball's name is not an integer. If two images share a
				// name, the later one replaces the earlier.
				ballImages[Convert.ToInt32(ball.name)] = ball;
			}
			Hide();
		}

		public void Show()
		{
			mainCanvas.alpha = 1f;
			gameObject.SetActive (true);
		}

		public void Hide()
		{
			mainCanvas.alpha = 0f;
			gameObject.SetActive(false);
		}

		public void InvertBallPositions(bool inverted)
		{
			// p1 is whichever group is further left and p2 whichever is further right, so calling
			// again with the same flag leaves the layout unchanged.
			Vector3 p1 = wholeBallsGroup.transform.position.x < halfBallsGroup.transform.position.x ? wholeBallsGroup.transform.position : halfBallsGroup.transform.position;
			Vector3 p2 = wholeBallsGroup.transform.position.x > halfBallsGroup.transform.position.x ? wholeBallsGroup.transform.position : halfBallsGroup.transform.position;

			if (inverted)
			{
				wholeBallsGroup.transform.position = p2;
				halfBallsGroup.transform.position = p1;
			}
			else
			{
				wholeBallsGroup.transform.position = p1;
				halfBallsGroup.transform.position = p2;
			}
		}

		public void SetActiveBalls(int[] ballIDS)
		{
			foreach (var ball in ballImages)
			{
				ball.Value.enabled = false;
				ball.Value.gameObject.SetActive (false);
			}

			// IDs with no matching image are ignored, and an empty array leaves every ball hidden.
			foreach (var id in ballIDS)
			{
				if (ballImages.ContainsKey(id))
				{
					ballImages[id].enabled = true;
					ballImages[id].gameObject.SetActive(true);
				}
			}


		}
	}
}
