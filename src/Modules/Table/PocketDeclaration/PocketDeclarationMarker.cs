/*
 * Toggles a pulsing highlight on one pocket object: a matching id turns its child sprites on and
 * plays the Pulser, and any other id stops and hides it. The isActive flag keeps play and stop
 * from repeating. StartAfterPool must run before ActiveSelectedMark or ID, since it fetches the
 * PocketID they read.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PocketDeclaration
{
	class PocketDeclarationMarker : StrangeBehaviour, IPoolableBehaviour {
		[SerializeField]
		Pulser marker;

		PocketID pocketID;

		bool isActive;

		public void StartAfterPool()
		{
			SetVisibilityOn(false);
			pocketID = GetComponent<PocketID>();
		}

		public void OnReturnToPool()
		{			
			DeactivateMark ();
		}

		public void ActiveSelectMark()
		{
			if (isActive == false)
			{
				isActive = true;

				SetVisibilityOn(true);
				marker.Play();
			}
			else {
				// When the mark is already shown, the pulse is restarted instead of played again.
				marker.Reset ();
			}
		}

		public void ActiveSelectedMark(int holeID) {
			if(holeID == pocketID.Id)
				ActiveSelectMark();
			else
				DeactivateMark ();
		}

		public void DeactivateMark() {
			if (isActive == true) {
				isActive = false;
				marker.Stop ();
				SetVisibilityOn (false);
			}
		}

		public int ID {
			get {
				return pocketID.Id;
			}
		}

		void SetVisibilityOn(bool value)
		{
			SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();

			foreach (SpriteRenderer renderer in renderers)
			{
				renderer.enabled = value;
			}
		}
	}
}
