/*
 * On press and drag, converts the pointer into the target rectangle's local space and normalizes
 * it to the rectangle's scaled half-size. It clamps the point's length to the cue model's
 * restricted distance and writes it to the desired coordinates.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Model;

namespace Assets.Scripts.Billiards.Modules.Table.SpinAim
{
	public class SetDesiredTarget : StrangeBehaviour, IPointerDownHandler, IDragHandler
	{
		[SerializeField] private GameObject target;

		[Inject]
		public CueModel CueModel{ get; set; }


		private Camera Camera;


		[Inject ("Main Camera")]
		public GameObject CameraObject{ get; set; }

		public void OnDrag(PointerEventData eventData)
		{
			UpdateDesiredTarget(eventData);
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			UpdateDesiredTarget(eventData);
		}

		private void UpdateDesiredTarget(PointerEventData eventData)
		{
			Camera = CameraObject.GetComponent<Camera>();

			var rect = target.GetComponent<RectTransform>();
			Vector2 ret2;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, eventData.position, Camera, out ret2);
			
			Vector2 newValue = new Vector2(ret2.x / (rect.rect.size.x * rect.localScale.x / 2), ret2.y / (rect.rect.size.y * rect.localScale.y / 2));

			// Example: with a restriction of 0.5, the point (0.6, 0.8) has length 1 and becomes
			// (0.3, 0.4).
			if (newValue.magnitude > CueModel.GetRestrictDesiredDistance)
			{
				newValue.Normalize();
				newValue *= CueModel.GetRestrictDesiredDistance;
			}

			CueModel.DesiredX.Value = newValue.x;
			CueModel.DesiredY.Value = newValue.y;
		}
	}
}
