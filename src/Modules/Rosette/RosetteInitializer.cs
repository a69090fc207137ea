/*
 * Copies rosette settings set in the inspector onto the spawned object's RosetteController when
 * Initialize is called through IInitializer; the delay defaults to half a second.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Rosette
{
	public class RosetteInitializer : StrangeBehaviour, IInitializer
	{
		[SerializeField] private Color color;
		[SerializeField] private bool counterClockWise;
		[SerializeField] private bool hideInAppStates;
		[SerializeField] private List<AppStates> hiddenStates;

		[SerializeField] private float delay = 0.5f;
        public int InitializeOrder { get; set; }

		public void Initialize(GameObject spawnedObject)
		{
			// Expects the spawned object to carry a RosetteController; hiddenStates is assigned as
			// the same list reference.
			var controller = spawnedObject.GetComponent<RosetteController>();
			controller.CounterClockWise = counterClockWise;
			controller.Color = color;
			controller.Delay = delay;
			controller.HideInAppStates = hideInAppStates;
			controller.HiddenStates = hiddenStates;
		}
	}
}
