/*
 * Animates a UI card turning between its front and back faces, and sends a turned card back to the
 * front when it moves sideways. Each flip tweens the card edge-on, swaps which face object is
 * active at that midpoint, then sets the angle to the opposite side and eases to zero rotation.
 * Only a finished flip to the back sets the flipped flag that Update checks. Start must run first,
 * because it caches the RectTransform, the camera and the starting position.
 */
using UnityEngine;
using DG.Tweening;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card
{
    public class CardFlipper : MonoBehaviour
    {
        /// <summary>
        /// Each half takes this long, so a full flip lasts 0.5 seconds.
        /// </summary>
        private const float HALF_FLIP_TIME = 0.25f;
        private readonly Vector3 UP = new Vector3(0f, 1f);
        private readonly Vector3 NO_ROTATION_ANGLES = new Vector3(0f, 0f);

        [SerializeField]
        private GameObject cardFrontface;
        public GameObject CardFrontface { get { return cardFrontface; } }

        [SerializeField]
        private GameObject cardBackface;
        public GameObject CardBackface { get { return cardBackface; } }

        [SerializeField]
        private CardButtonController buttonController;

        private RectTransform cardRectTransform;
        private Camera Camera;

        private bool isFlipped;
        /// <summary>
        /// Seeded in Start so the first Update does not count as a move.
        /// </summary>
        private float previousPosition;
      
        /// <summary>
        /// While this is true (the default), both flip calls only stop running tweens, and
        /// FlipToFront also clears the flipped flag.
        /// </summary>
        [SerializeField]
        private bool disableFliping = true;

        void Start()
        {
            cardRectTransform = GetComponent<RectTransform>();

            Camera = GetComponentInParent<Canvas>().worldCamera;
            previousPosition = cardRectTransform.position.x;
        }

        void Update()
        {
            var currPos = cardRectTransform.position.x;

            // FlipToFront clears the flag, so one move triggers one front flip, not one per frame.
            if (isFlipped && previousPosition != currPos)
            {
                FlipToFront();
            }

            previousPosition = currPos;
        }

        public void FlipToBack()
        {
            // Stops unfinished rotations so they do not fight the new one.
            cardRectTransform.DOKill();

            if (!disableFliping)
            {
                buttonController.SetButtonInteractable(false);
                HalfFlipRightAnd(OnHalfFlipBack);
            }
        }

        public void FlipToFront()
        {
            isFlipped = false;

            cardRectTransform.DOKill();

            if (!disableFliping)
            {
                buttonController.SetButtonInteractable(buttonController);
                HalfFlipLeftAnd(OnHalfFlipFront);
            }
        }

        private void HalfFlipRightAnd(TweenCallback action)
        {
            // Example with no correction: this half ends at y = -90, edge-on; the second half then
            // sets y to 90 and eases to 0.
            var angle = -90 - GetHalfFlipAngleCorrection();
            RotateToAngleAnd(angle, action);
        }

        private void HalfFlipLeftAnd(TweenCallback action)
        {
            var angle = 90 - GetHalfFlipAngleCorrection();
            RotateToAngleAnd(angle, action);
        }

        private void RotateToAngleAnd(float angle, TweenCallback action)
        {
            cardRectTransform
                .DORotate(new Vector3(0, angle), HALF_FLIP_TIME)
                .OnComplete(action)
                .SetEase(Ease.InBack);
        }

        /// <summary>
        /// Signed angle, from Vector3Helper with the UP vector, between the camera ray through the
        /// card and the camera's forward direction; it offsets the edge-on target for cards away
        /// from the camera's center line.
        /// </summary>
        private float GetHalfFlipAngleCorrection()
        {
            var point = transform.position;
            var ray = Camera.ViewportPointToRay(Camera.WorldToViewportPoint(point));
            var direction = ray.direction;

            var angle = Vector3Helper.SignedAngleBetween(direction, Camera.transform.forward, UP);

            return angle;
        }

        private void OnHalfFlipBack()
        {
            cardFrontface.SetActive(false);
            cardBackface.SetActive(true);
            AnimateSecondHalfFlipBack();
        }

        private void OnHalfFlipFront()
        {
            cardFrontface.SetActive(true);
            cardBackface.SetActive(false);
            AnimateSecondHalfFlipFront();
        }

		private void AnimateSecondHalfFlipBack()
        {
            cardRectTransform.localEulerAngles = GetReversedActualAngle();
			cardRectTransform
                .DORotate(NO_ROTATION_ANGLES, HALF_FLIP_TIME)
				.OnComplete(OnFlippedBack)
                .SetEase(Ease.OutBack);
		}

		private void AnimateSecondHalfFlipFront()
		{ 
			cardRectTransform.localEulerAngles = GetReversedActualAngle();
            cardRectTransform
		        .DORotate(NO_ROTATION_ANGLES, HALF_FLIP_TIME)
		        .SetEase(Ease.OutBack);
		}

        /// <summary>
        /// Adding 180 keeps the card edge-on but seen from the other side, so easing back to zero
        /// looks like the same turn continuing.
        /// </summary>
        private Vector3 GetReversedActualAngle()
        {
            var angle = new Vector3(0, cardRectTransform.localEulerAngles.y + 180);

            return angle;
        }

		private void OnFlippedBack()
		{
			isFlipped = true;
		}

		public void SetFlipDisabled(bool isDisabled)
        {
            disableFliping = isDisabled;
        }
    }
}
