/*
 * When taken from the pool, draws a dot and a long line at the white ball's starting X, read from
 * the table model and scaled by the balls container. When returned to the pool, it destroys every
 * marker child.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table
{
	public class LineSpawner8Ball : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
		public TableModel TableModel { get; set; }

		public GameObject linePrefab;
		public GameObject dotPrefab;
		[SerializeField]
		private GameObject markersContainer;
		[Inject("BallsContainer")]
		public GameObject BallsHolder { get; set; }

		public void StartAfterPool ()
		{
			createLines ();
		}

		public void OnReturnToPool ()
		{
			removeLines ();
		}

		private void createLines ()
		{
			markersContainer.SetActive (true);
			// Entry 0 of the starting balls is used as the white ball, and its x field is read
			// without a presence check.
			float whiteX = (float)TableModel.StartingBalls [0] ["x"].n;
			setWhiteBallLines (whiteX * BallsHolder.transform.localScale.x);
		}

		private void removeLines ()
		{
			// Destroy is deferred to the end of the frame, so the children stay in place while
			// this loop walks them.
			foreach (Transform child in markersContainer.transform)
				Destroy (child.gameObject);
		}

		private void setWhiteBallLines (float whiteX)
		{
			GameObject markerDot = Instantiate (dotPrefab) as GameObject;
			markerDot.transform.parent = markersContainer.transform;
			markerDot.transform.localPosition = new Vector3 (whiteX, 0, -0.01f);

			GameObject line = Instantiate (linePrefab) as GameObject;
			line.transform.parent = markersContainer.transform;
			line.transform.localPosition = new Vector3 (whiteX, 0, -0.01f);
			line.transform.localScale = new Vector3 (1, 235, 0);
		}
	}
}
