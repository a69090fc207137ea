/*
 * Scrolls a list of cue cards vertically by moving this object's local y. It supports dragging, a
 * rubber-band pull past either end, spring-back, coasting and snapping to the card nearest the
 * camera. It stays disabled from Awake until the parent list reports its elements are ready. It
 * then computes the scroll range, jumps to the top and raises ScrollRangeInitialized. Mouse
 * callbacks move the list while dragging, and Update takes over after release, with MoveSpeed as
 * the shared velocity for coasting, spring-back and snapping.
 */
using System;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.CueShop {
	public class SpriteScrollRect : MonoBehaviour, IInputable {

		public float snapTime = 0.2f;
		public float snapSpeed = 10;
		
		public event Action ScrollRangeInitialized;
		
		private CueShopList CueShopList;
		private Camera cueListCamera;
		private Vector3 LastDragPosition;
		private float MoveSpeed;
		private float prevDifference;

		public bool isDragging;
		private float border = 3;

		public float minValue;
		public float maxValue;

		private bool vertical;
		private float normalizedPosition;

		/// <summary>
		/// World-space y the list glides to when snapping; null means no target is chosen yet, and
		/// it is cleared on release and by SetNormalizedPosition.
		/// </summary>
		private float? globalDestinationToSnap;

		public float GetNormalizedPosition() {
			return normalizedPosition;
		}

		public void SetNormalizedPosition(float value) {
			normalizedPosition = value;
			// Maps 0 to the content height minus maxValue and 1 to -minValue, the same ends
			// RetrieveNormalizedPosition inverts; speed and snap target are then cleared so Update
			// does not pull the list away.
			float newPadding = Mathf.Lerp(CueShopList.Bounds.size.y - maxValue, -minValue, value);
			
			transform.localPosition = new Vector3(
					transform.localPosition.x,
					newPadding,
					transform.localPosition.z
				);
			
			MoveSpeed = 0;
			globalDestinationToSnap = null;
		}

		public void Awake() {
			CueShopList = GetComponentInParent<CueShopList>();
			
			CueShopList.ElementsInitialized += onElementsInitialized;
			
			cueListCamera = CueShopList.Camera;
			// Kept off so Update does not run before the scroll range exists.
			enabled = false;
		}

		public void OnDestroy() {
			CueShopList.ElementsInitialized -= onElementsInitialized;
		}

		private void onElementsInitialized() {
			float orthographicSize = cueListCamera.orthographicSize - border;
			// A limit left at zero is computed here: the top is the camera half-height minus
			// border, plus the grandparent's anchored y divided by 100, capped at half the content
			// height.
			if (Mathf.Approximately(maxValue, 0)) {
				var currentTransform = transform.parent.parent as RectTransform;

				var rectScale = 100;
				var anchorOffset = currentTransform.anchoredPosition.y / rectScale;
				maxValue = Math.Min(orthographicSize + anchorOffset, CueShopList.Bounds.size.y / 2);
			}
			
			if (Mathf.Approximately(minValue, 0)) {
				// For example, half-height 8, border 3 and content 20 high give minValue -5.
				minValue = -Math.Min(orthographicSize, CueShopList.Bounds.size.y / 2);
			}
					
			enabled = true;

			var localPosition = transform.localPosition;
			localPosition.y = maxValue;
			transform.localPosition = localPosition;
			
			if(ScrollRangeInitialized != null) {
				ScrollRangeInitialized();
			}
		}

		public void MouseUp() {
			isDragging = false;
			globalDestinationToSnap = null;
		}

		public void MouseUpOutside() {
			isDragging = false;
			globalDestinationToSnap = null;
		}

		public void MouseDown() {
			MoveSpeed = 0;
			LastDragPosition = Input.mousePosition;
		}

		public void MouseDrag() {
			// Velocity comes from the previous frame's drag delta and is what Update coasts on
			// after release.
			MoveSpeed = prevDifference / Time.smoothDeltaTime;
			isDragging = true;
			
			Vector3 difference = cueListCamera.ScreenToWorldPoint(Input.mousePosition) - cueListCamera.ScreenToWorldPoint(LastDragPosition);

			float newPosition = transform.localPosition.y + difference.y;
			
			setPosition(newPosition);

			// Past the range the move is partly undone: with content 10 high, a 1-unit drag is cut
			// back by RubberDelta's 0.52, so the list moves about 0.48.
			if (!isWithinBounds(newPosition)) {
				if (transform.localPosition.y > minValue) {
					newPosition = transform.localPosition.y - RubberDelta(difference.y, CueShopList.Bounds.size.y);
				} else {
					newPosition = transform.localPosition.y - RubberDelta(difference.y, CueShopList.Bounds.size.y);
				}
				setPosition(newPosition);
			}
			
			LastDragPosition = Input.mousePosition;
			prevDifference = difference.y;
		}

		private void CalculateClosestElement() {
			float closestDistance = Single.MaxValue;
			globalDestinationToSnap = null;
			Vector3 baseCameraPos = cueListCamera.transform.position;
			
			foreach (var item in CueShopList.CueCards) {
				var card = item.Value;
				Vector3 cardPos = card.transform.position;

				float yDifference = cardPos.y - baseCameraPos.y;
				float absDifference = Math.Abs(yDifference);
				if(absDifference < closestDistance) {
					// Moving the list by -yDifference would bring this card level with the camera.
					globalDestinationToSnap = transform.position.y - yDifference;
					closestDistance = absDifference;
				}
			}
		}

		public void Update() {
			if (isDragging) {
				return;
			}

			// Outside the range, SmoothDamp springs back to the nearer end over about 0.2 seconds,
			// reusing MoveSpeed as its velocity.
			if (!isWithinBounds(transform.localPosition.y)) { 
				float newYPosition = 0;

				if (transform.localPosition.y < maxValue) {
					newYPosition = Mathf.SmoothDamp(transform.localPosition.y, maxValue, ref MoveSpeed, 0.2f);
				} else 
				if (transform.localPosition.y > CueShopList.Bounds.size.y + minValue) {
					newYPosition = Mathf.SmoothDamp(transform.localPosition.y, CueShopList.Bounds.size.y + minValue, ref MoveSpeed, 0.2f);
				}

				setPosition(newYPosition);
				return;
			} else 
			//snap control
			if ((Math.Abs(MoveSpeed) < snapSpeed)) {
				// A snap target is picked once, then approached until within 0.25 units, after
				// which control falls through to the coasting step.
				if(
					globalDestinationToSnap == null
					|| ((Math.Abs(globalDestinationToSnap.Value - transform.position.y)) > 0.25f)
				) {
					if(globalDestinationToSnap == null) {
						CalculateClosestElement();
					}
					float yPosition = Mathf.SmoothDamp(transform.position.y, globalDestinationToSnap.Value, ref MoveSpeed, snapTime);
					setGlobalPosition(yPosition);
					return;
				}
			}

			if (Math.Abs(MoveSpeed) > 0.1f) {
				// Speed decays by 3 times the frame time: at 0.02 seconds it keeps 94% per frame,
				// and coasting stops once speed is under 0.1.
				MoveSpeed -= MoveSpeed * 3 * Time.smoothDeltaTime;
				var newYPosition = transform.localPosition.y + MoveSpeed * Time.smoothDeltaTime;
				setPosition(newYPosition);
			}
		}

		private bool isWithinBounds(float position) {
			// Valid positions run from maxValue up to the content height plus the negative
			// minValue.
			if (position > CueShopList.Bounds.size.y + minValue || position < maxValue) {
				return false;
			}

			return true;
		}

		private void setGlobalPosition(float newGlobalPosition) {
			transform.position = new Vector3(transform.position.x, newGlobalPosition, transform.position.z);
			normalizedPosition = RetrieveNormalizedPosition();
		}

		private void setPosition(float newYposition) {
			transform.localPosition = new Vector3(transform.localPosition.x, newYposition, transform.localPosition.z);
			normalizedPosition = RetrieveNormalizedPosition();
		}

		private float RetrieveNormalizedPosition() {
			return Mathf.InverseLerp(CueShopList.Bounds.size.y - maxValue, 0 - minValue, transform.localPosition.y);
		}

		private float RubberDelta(float overStretching, float viewSize) {
			// Grows with the stretch but stays below viewSize, so larger drags yield ever smaller
			// extra movement.
			return (1 - (1 / ((Mathf.Abs(overStretching) * 0.55f / viewSize) + 1))) * viewSize * Mathf.Sign(overStretching);
		}

		public bool isScrollBiggerThanView() {
			// True when the content is taller than the span between the two limits.
			return CueShopList.Bounds.size.y > (maxValue - minValue);
		}
	}
}
