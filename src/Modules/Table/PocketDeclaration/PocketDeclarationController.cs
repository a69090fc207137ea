/*
 * Links one pocket's marker and hit area to PocketDeclarationModel. StartAfterPool subscribes to
 * the model and the hit area, and OnReturnToPool must remove the same handlers so reused instances
 * do not fire twice. While SelectHole is true, the marker shows a select mark, and a click sends
 * this marker's ID to TableService. Once selection mode is off, changes to SelectedHoleID are
 * passed to the marker.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Services;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PocketDeclaration
{
	class PocketDeclarationController : StrangeBehaviour, IPoolableBehaviour {
		[SerializeField]
		PocketDeclarationMarker marker;

		[SerializeField]
		HitAreaController hitArea;

		[Inject]
		public TableService TableService { get; set; }

		[Inject]
		public PocketDeclarationModel PocketDeclarationModel { get; set; }

		public void StartAfterPool()
		{
			PocketDeclarationModel.SelectHole.ValueChanged += OnSelectHoleChanged;
			PocketDeclarationModel.SelectedHoleID.ValueChanged += OnSelectedHoleIDChanged;
			hitArea.MouseDown += OnClick;
		}

		public void OnReturnToPool()
		{			
			PocketDeclarationModel.SelectHole.ValueChanged -= OnSelectHoleChanged;
			PocketDeclarationModel.SelectedHoleID.ValueChanged -= OnSelectedHoleIDChanged;
			hitArea.MouseDown -= OnClick;
		}

		private void OnSelectHoleChanged() {
			if (PocketDeclarationModel.SelectHole.Value == true)
				marker.ActiveSelectMark ();
			else
				marker.DeactivateMark ();
		}

		private void OnSelectedHoleIDChanged() {
			// An ID change that arrives while SelectHole is still true draws nothing here.
			if (PocketDeclarationModel.SelectHole.Value == false)
				marker.ActiveSelectedMark (PocketDeclarationModel.SelectedHoleID.Value);
		}

		public void OnClick() {
			// Uses the observable's implicit bool conversion; clicks outside selection mode are
			// ignored.
			if (PocketDeclarationModel.SelectHole) {
				TableService.SendSelectHole (marker.ID);
			}
		}
	}
}
