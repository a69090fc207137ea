/*
 * Stores the aim-assist toggle, on by default, and raises a change event on every set. Reading it
 * returns false whenever a loaded table config hides the ruler.
 */
using UnityEngine;
using System;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class AimAssistModel
	{
		public event Action AimAssistChanged;

		private bool aimAssistIsOn;

		[Inject]
		public TableModel TableModel { get; set; }

		public bool AimAssistIsOn {
			get {
				if ((this.TableModel.TableConfig.Value != null) && !this.TableModel.TableConfig.Value.ShowRuler)
					return false;

				return aimAssistIsOn;
			}
			set {
				aimAssistIsOn = value;

				if (AimAssistChanged != null)
					AimAssistChanged ();
			}
		}

		public AimAssistModel ()
		{
			aimAssistIsOn = true;
		}
	}
}
