using System;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
	// Shows a ball of the physics engine: its position on the table (in the spawner's physics units) and its rolling.
	// While disabled (dragged, on the rail) the view keeps its own position.
	public class BallController : StrangeBehaviour
	{
		[Inject]
		public BallPocketedSignal BallPocketed { get; set; }

		[Inject]
		public BallMovedToTableSignal BallMovedToTable { get; set; }

		// the rolling part of the ball
		public GameObject ToRotate;

		// local z of a ball lying on the table
		public float OverTableZ = 0f;

		private BallModel model;
		private bool pocketed;

		public BallModel Model
		{
			get { return model; }
			set
			{
				model = value;
				pocketed = false;
			}
		}

		private void Update()
		{
			if (model.IsUnderTable)
			{
				if (!pocketed)
				{
					pocketed = true;
					BallPocketed.Dispatch(this);
				}
				return;
			}

			pocketed = false;
			UpdateView();
		}

		private void UpdateView()
		{
			Vector2 position = model.WorldPosition;
			transform.localPosition = new Vector3(position.x, position.y, OverTableZ);

			model.UpdateRotation();
			ToRotate.transform.localRotation = Rotation();
		}

		// The orientation matrix as a quaternion, mirrored as the view mirrors the table's y
		private Quaternion Rotation()
		{
			float m00 = M(0, 0), m11 = M(1, 1), m22 = M(2, 2);
			return new Quaternion(
				Half(1 + m00 - m11 - m22, M(2, 1) - M(1, 2)),
				Half(1 - m00 + m11 - m22, M(0, 2) - M(2, 0)),
				Half(1 - m00 - m11 + m22, M(1, 0) - M(0, 1)),
				Half(1 + m00 + m11 + m22, 1));
		}

		private float M(int i, int j)
		{
			return model.GetOrientationComponent(i, j) * ((i == 1) == (j == 1) ? 1 : -1);
		}

		private static float Half(float square, float sign)
		{
			return (float)Math.Sqrt(Math.Max(0f, square)) / 2 * Math.Sign(sign);
		}

		// The model takes the position the view was moved to
		public void SetViewPosition()
		{
			Vector3 position = transform.localPosition;
			model.Position = new Vector2(position.x, -position.y);
		}

		public Vector3 getViewPosition()
		{
			return transform.position;
		}

		// moveModel: the physics puts the ball back on the table; else the model is there already
		public void ReturnBallToTable(bool moveModel)
		{
			if (moveModel)
			{
				model.move_ball_to_table();
			}

			pocketed = false;
			UpdateView();
			BallMovedToTable.Dispatch(this);
		}
	}
}
