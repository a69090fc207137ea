/*
 * Turns drags over the scratch area into scratch strokes. Each drag event that moves more than
 * delta pixels is tested against the parent rectangle of every child ScratchController. Each
 * controller whose rectangle contains the pointer receives the position converted into that
 * rectangle's local space.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.Billiards.Modules.Scratch
{
	public class ScratchAreaTouchController : MonoBehaviour, IDragHandler
	{
		private ScratchController[] Controllers = null;

		[SerializeField]
		private float delta = 1f;

		void Start()
		{
			// Controllers are looked up once at Start.
			Controllers = GetComponentsInChildren<ScratchController>();
		}

		public void OnDrag( PointerEventData eventData )
		{
			// Drags that move delta pixels or less are ignored.
			if ( eventData.delta.magnitude > delta )
			{
				CheckPoint( eventData );
			}
		}

		private void CheckPoint( PointerEventData eventData )
		{
			Camera cam = Camera.main;
			for ( int i = 0; i < Controllers.Length; i++ )
			{
				// Hit testing and local conversion both use the parent's RectTransform, not the
				// controller's own.
				RectTransform rt = Controllers[i].transform.parent.GetComponent<RectTransform>();
				bool inPos = RectTransformUtility.RectangleContainsScreenPoint(
						rt, eventData.position, eventData.pressEventCamera
					);

				if ( inPos )
				{
					Vector2 click;
					RectTransformUtility.ScreenPointToLocalPointInRectangle(
								rt, eventData.position, eventData.pressEventCamera, out click
							);
					Controllers[i].UpdateMaskInPoint( click );
				}
			}
		}
	}
}
