/*
 * Colors a row of step images so that every image up to the model's current tutorial step shows as
 * active and the rest as inactive, refreshing whenever that step changes.
 */
using System.Collections.Generic;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
	public class TutorialStepIndicator : StrangeBehaviour
	{
		[SerializeField] public List<Image> steps;

		[SerializeField]
		private Color activeColor = new Color(1, 1, 1, 1);
		[SerializeField]
		private Color inactiveColor = new Color(0.7f, 0.7f, 0.7f, 1f);

		[Inject]
		public ITableTutorialModel TableTutorialModel { get; set; }

		protected override void Start()
		{
			base.Start();
			TableTutorialModel.TutorialStep.ValueChanged += onValueChanged;
			UpdateStep();
		}

		protected override void OnDestroy()
		{
			// Unsubscribes before base teardown, undoing the subscription made in Start.
			TableTutorialModel.TutorialStep.ValueChanged -= onValueChanged;
			base.OnDestroy();
		}

		private void onValueChanged()
		{
			UpdateStep();
		}

		private void UpdateStep()
		{
			var step = TableTutorialModel.TutorialStep;

			for (var i = 0; i < steps.Count; i++)
			{
				// The comparison includes the current step: with step 1 and four images, images 0
				// and 1 get activeColor, and images 2 and 3 get inactiveColor.
				if (i <= step)
				{
					steps[i].color = activeColor;
				}
				else
				{
					steps[i].color = inactiveColor;
				}
			}
		}
	}
}
