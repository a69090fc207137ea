/*
 * Polls the Escape key every frame, which Unity also reports for the Android back button, and
 * dispatches AndroidBackButtonClickedSignal once per key release.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.App.Components
{
	public class AndroidBackButtonController : EventView 
	{
		[Inject]
		public AndroidBackButtonClickedSignal AndroidBackButtonClickedSignal { get; set; }

		private void Update()
		{
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				AndroidBackButtonClickedSignal.Dispatch();
			}
		}
	}
}
