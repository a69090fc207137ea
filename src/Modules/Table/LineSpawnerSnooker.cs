/*
 * When taken from the pool, reads the starting ball layout and draws markers under fixed slots.
 * Slots 3 to 6 get dots, slot 3 also gets a line, and slots 0 to 2 define a half-ellipse. The
 * half-ellipse's points also become the polygon collider of the injected drag base area, which is
 * moved to the same centre. Returning to the pool destroys the marker children but leaves the drag
 * area's position and collider as they are.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using System;

namespace Assets.Scripts.Billiards.Modules.Table
{
	public class LineSpawnerSnooker : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject("DragBaseArea")]
		public GameObject DragBaseArea { get; set; }
		[Inject]
		public TableModel TableModel { get; set; }
		public GameObject linePrefab;
		public GameObject dotPrefab;
		public GameObject circlePrefab;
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
			foreach (Transform child in markersContainer.transform)
				Destroy (child.gameObject);
		}

		private void createLines ()
		{
			List<Vector3> points = new List<Vector3> ();
			List<JSON> ballDefinitions = TableModel.StartingBalls.list;

			for (int i = 0; i < ballDefinitions.Count; i++)
			{
				double x = 0;

				// A missing x or y field leaves that coordinate at 0.
				if (ballDefinitions [i].HasField ("x"))
					x = ballDefinitions [i] ["x"].n;

				double y = 0;

				if (ballDefinitions [i].HasField ("y"))
					y = ballDefinitions [i] ["y"].n;

				int ballIndex = i;
				// The whole vector, z included, is multiplied by the holder's X scale only.
				Vector3 ballPosition = new Vector3 ((float)x, (float)y, markersContainer.transform.position.z) * BallsHolder.transform.localScale.x;

				// Slots 0, 1 and 2 are collected in order, so the list index matches the slot.
				// With fewer than three entries, the half-circle call below throws on indexing.
				if (ballIndex == 0 || ballIndex == 1 || ballIndex == 2)
				{
					points.Add (ballPosition);
				}

				if (ballIndex == 3)
				{
					placePointUnderBall (ballPosition);
					placeLineUnderBall (ballPosition);
				}
				else if (ballIndex == 4 || ballIndex == 5 || ballIndex == 6)
				{
					placePointUnderBall (ballPosition);
				}
			}

			// Slot 1 is passed as the lower end, slot 2 as the upper end, and slot 0 as the middle
			// ball that sets the arc's width.
			placeHalfCircle (points [1], points [0], points [2]);
		}

		private GameObject placeLineUnderBall (Vector3 ballPosition)
		{
			GameObject line = Instantiate (linePrefab) as GameObject;
			line.transform.parent = markersContainer.transform;
			// World position is set after parenting so it is converted into container-local space.
			// Only local z is then replaced with -0.01.
			line.transform.position = ballPosition;
			line.transform.localPosition = new Vector3 (line.transform.localPosition.x, line.transform.localPosition.y, -0.01f);
			line.transform.localScale = new Vector3 (1, 235, 0);
			return line;
		}

		private GameObject placePointUnderBall (Vector3 ballPosition)
		{
			GameObject markerDot = Instantiate (dotPrefab) as GameObject;
			markerDot.transform.parent = markersContainer.transform;
			markerDot.transform.position = ballPosition;
			markerDot.transform.localPosition = new Vector3 (markerDot.transform.localPosition.x, markerDot.transform.localPosition.y, -0.01f);

			return markerDot;
		}

		private GameObject placeHalfCircle (Vector3 lowerBall, Vector3 middleBall, Vector3 upperBall)
		{
			GameObject halfCircle = Instantiate (circlePrefab) as GameObject;
			halfCircle.transform.parent = markersContainer.transform;
			// The centre lies midway between the lower and upper balls.
			halfCircle.transform.position = Vector3.Lerp (lowerBall, upperBall, 0.5f);
			halfCircle.transform.localPosition = new Vector3 (halfCircle.transform.localPosition.x,
				halfCircle.transform.localPosition.y, -0.01f);

			LineRenderer lineRend = halfCircle.GetComponent<LineRenderer> ();
			int segments = 50;
			lineRend.useWorldSpace = false;
			// The vertex count must be set before SetPosition so that indices 0 to 49 exist. Local
			// space makes the positions relative to the half-circle's transform.
			lineRend.SetVertexCount (segments);

			// Both distances use only x and y. For lower (0,-1), upper (0,1) and middle (-0.5,0),
			// the centre is (0,0), z is 1 and x is 0.5.
			float z = Vector2.Distance (halfCircle.transform.position, upperBall);
			float x = Vector2.Distance (halfCircle.transform.position, middleBall);

			List<Vector2> points = new List<Vector2> ();

			for (int i = 0; i < segments; i++)
			{
				// t = i/49 runs from 0 to 1, and x·sin(-tπ) is never positive. The arc therefore
				// runs from (0,z) through about (-x,0) to (0,-z) on the negative local x side.
				Vector2 pos = new Vector2 (x * (float)Math.Sin (-((float)i / (float)(segments - 1)) * Math.PI),
					z * (float)Math.Cos ((float)i / (float)(segments - 1) * Math.PI));
				points.Add (pos);
				lineRend.SetPosition (i, new Vector3 (pos.x, pos.y, 0));
			}

			// The drag area takes the arc's centre and its local points. The collider path closes
			// from the last point back to the first, so it is the arc plus the straight edge
			// between its ends.
			DragBaseArea.transform.position = halfCircle.transform.position;
			PolygonCollider2D cc = DragBaseArea.GetComponent<PolygonCollider2D> ();
			cc.points = points.ToArray ();
			return halfCircle;
		}
	}
}
