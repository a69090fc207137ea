/*
 * Holds notifiable state for choosing a pocket: whether hole selection is on, starting false, and
 * the chosen hole's ID, starting at -1.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class PocketDeclarationModel
	{
		public PocketDeclarationModel ()
		{
			SelectHole = new NotifiableValue<bool> (false);
			SelectedHoleID = new NotifiableValue<int> (-1);
		}

		public NotifiableValue<bool> SelectHole { get; set; }

		public NotifiableValue<int> SelectedHoleID { get; set; }
	}
}
