/*
 * Replaces the cue graphics: it destroys every child of GraphicsContainer, then parents a new cue
 * from CueFactory under it.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
	public class CueChanger : StrangeBehaviour
	{
		[SerializeField]
		private GameObject GraphicsContainer;
		[Inject]
		public CueFactory CueFactory { get; set; }

		public CueChanger ()
		{
		}

		public void SetCue(ShopCueItemVO Model)
		{
			foreach(Transform child in GraphicsContainer.transform)
			{
				// Destroy is deferred to the end of the frame, so the old children still exist
				// when the new cue is added.
				Destroy(child.gameObject);
			}
			GameObject currentCue = CueFactory.CreateCue(Model);
			// Passing false keeps the cue's local transform instead of preserving its world
			// position.
			currentCue.transform.SetParent(GraphicsContainer.transform,false);
		}
	}
}
