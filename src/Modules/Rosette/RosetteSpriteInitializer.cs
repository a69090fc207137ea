/*
 * Pushes the serialized direction, color and sorting order onto the spawned object's
 * RosetteSpriteController when the spawner calls Initialize, so each spawned sprite rosette gets
 * this initializer's settings.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Rosette
{
	public class RosetteSpriteInitializer : StrangeBehaviour, IInitializer
	{
		[SerializeField] private bool counterClockWise;
		[SerializeField] private Color color;
		[SerializeField] private int order;
        public int InitializeOrder { get; set; }

		public void Initialize(GameObject spawnedObject)
		{
			var controller = spawnedObject.GetComponent<RosetteSpriteController>();
			controller.CounterClockWise = counterClockWise;
			controller.Color = color;
			controller.Order = order;
		}
	}
}
