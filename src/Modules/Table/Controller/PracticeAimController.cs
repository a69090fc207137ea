/*
 * Aim-assist toggle. A click flips AimAssistModel.AimAssistIsOn, and the radioon image is shown
 * only while assist is on.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Table.Model;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.Controller
{
	public class PracticeAimController : StrangeBehaviour,IPoolableBehaviour
	{
		[Inject]
		public AimAssistModel Model { get; set; }

		public Image radioon;

		public Image radiooff;

		/// <summary>
		/// Start also runs the pooled-start logic, so the image matches the model on first use as
		/// well as on reuse.
		/// </summary>
		protected override void Start()
		{
			base.Start ();
			StartAfterPool();
		}

		public void StartAfterPool()
		{
			radioon.enabled = Model.AimAssistIsOn;
		}
	
		public void OnReturnToPool()
		{
		}

		public void  OnClick()
		{
			Model.AimAssistIsOn = !Model.AimAssistIsOn;
			radioon.enabled = Model.AimAssistIsOn;
		}
	}
}
