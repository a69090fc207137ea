/*
 * Rotates a rosette drawn with a SpriteRenderer endlessly in 180-degree increments and applies a
 * color and sorting order in Start. The write-only properties let RosetteSpriteInitializer
 * override the serialized values, which only affect the rosette if they are set before Start runs.
 */
using static Assets.Scripts.Billiards.App.Models.AnimationModel;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Rosette
{
	public class RosetteSpriteController : StrangeBehaviour
	{
		[SerializeField] private bool counterClockWise;
		[SerializeField] private Color color;
		[SerializeField] private int order;
        public bool CounterClockWise
        {
            set { counterClockWise = value; }
        }
        public Color Color
        {
            set { color = value; }
        }
        public int Order
        {
            set { order = value; }
        }

        protected override void Start()
		{
			base.Start();
			// Unlike RosetteController, rotation starts right away with no delay or scale-in.
			StartAnimation();
			var spriteRenderer = GetComponent<SpriteRenderer>();
			spriteRenderer.color = color;
			spriteRenderer.sortingOrder = order;
		}

		private void StartAnimation()
		{
			float angle = ClockWiseCoefficient * 180f;
			transform.DORotate(new Vector3(0, 0, angle), AnimationSpeed.RotateSlow).SetEase(Ease.Linear)
				.SetLoops(-1, LoopType.Incremental).SetTarget(this);
		}
		
		private int ClockWiseCoefficient
		{
			get {return counterClockWise ? 1 : -1; }
		}
	}
}
