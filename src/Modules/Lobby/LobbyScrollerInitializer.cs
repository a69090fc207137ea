/*
 * Moves already spawned card instances into the scroll view's Content child, then sets the card
 * spacing and the starting snap position.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI.Extensions;
using System.Linq;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
	public class LobbyScrollerInitializer : MonoBehaviour, IInitializer
	{
		public PrefabSpawner[] elementsToPutIntoScroller;
		public float SpacingCorrectionFactor = 1;
		public int StartingCard;
		public int InitializeOrder { get; set; }
		
		#region Methods
		
		public void Initialize(GameObject spawnedObject )
		{
			var container = GameObjectHelper.FindInChildren(spawnedObject, "Content");
			foreach (var item in elementsToPutIntoScroller)
			{
				// Spawners without a created instance are skipped here and in the start position
				// count.
				if (item.CreatedInstance != null)
				{
					item.CreatedInstance.transform.SetParent (container.transform, false);
				}
			}
			var content = container.GetComponent<LobbyCardsSeparator>();
			if (content != null)
			{
				content.SpacingCorrectionFactor = SpacingCorrectionFactor;
			}
			
			var scrollSnap = spawnedObject.GetComponentInChildren<ScrollSnap>();
			if (scrollSnap != null)
				scrollSnap.startNormalizedPosition = (float)StartingCard / ((float)elementsToPutIntoScroller.Where(x => x.CreatedInstance != null).Count() - 1f);


        }

		#endregion
	}
}
