/*
 * Each frame while input is enabled, casts a ray from this object backward along the cue's
 * direction, up to 4 units. The distance to the first band or non-zero-id ball it finds becomes
 * the cue model's minimum hit height.
 */
using UnityEngine;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Controller;
using Assets.Scripts.Billiards.Modules.Table.Balls;

namespace Assets.Scripts.Billiards.Modules.Table.SpinAim
{
	public class MinHitYController : StrangeBehaviour
	{
		[Inject]
		public CueModel CueModel{ get; set; }

		[Inject]
		public InputEnabledModel InputEnabledModel{ get; set; }

		[Inject]
		public TableModel TableModel{ get; set; }

		void Update()
		{
			if (InputEnabledModel.IsEnabled)
			{
				RaycastHit2D[] raycasts = Physics2D.RaycastAll(this.transform.position, -TableModel.ActuallCue.transform.right, 4);

				// Used when no band or qualifying ball lies within the 4-unit ray.
				float y = -2f;
				foreach (var raycast in raycasts)
				{
					bool findTarget = false;

					var collider = raycast.collider.GetComponent<BandController>();
					if (collider)
					{
						findTarget = true;
					}
					else
					{
						BallController ball = raycast.collider.GetComponent<BallController>();
						// A ball whose id is 0 is skipped, so it never limits the height.
						if (ball != null && ball.Model.Id != 0)
						{
							findTarget = true;
						}
					}

					if (findTarget)
					{
						// A hit at distance 0 gives 0.5, at 1 gives 0, at 4 gives -1.5; the break
						// keeps the first qualifying hit in the array.
						y = 0.5f - raycast.distance / 2;
						break;
					}
				}

				CueModel.MinHitY.Value = y;
			}
		}
	}
}
