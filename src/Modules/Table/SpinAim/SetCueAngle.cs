/*
 * Turns vertical drags into cue angle changes: each pixel of vertical delta adds 0.0035, so a
 * 100-pixel drag adds 0.35.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Model;

namespace Assets.Scripts.Billiards.Modules.Table.SpinAim
{
	public class SetCueAngle : StrangeBehaviour, IDragHandler
	{
		[Inject]
		public CueModel CueModel{ get; set; }

		public void OnDrag(PointerEventData eventData)
		{
			CueModel.Angle += eventData.delta.y * 0.0035f;
		}
	}
}
