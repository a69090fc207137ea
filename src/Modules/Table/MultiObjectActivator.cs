using System.Collections.Generic;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.WindowManager;

namespace Assets.Scripts.Billiards.Modules.Table
{
	public class MultiObjectActivator: StrangeBehaviour
	{
		public MultiObjectActivator ()
		{
		}

		[UnityEngine.SerializeField]
		List<UnityEngine.MonoBehaviour> objectsToActivate;

		[Inject]
		public CameraActivatorChangeValueSignal CameraActivatorChangeValue { get; set; }

		protected override void Start()
		{
			base.Start ();

			CameraActivatorChangeValue.AddListener (onChangeValue);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy ();

			CameraActivatorChangeValue.RemoveListener (onChangeValue);
		}
		/// <summary>
		/// Cues are activated after CueItemsCreatedSignal and after TableMediator setser enable = true. That is why 
		/// we do not activate camera manualy, becourse that will not enable this objects after activatig camera
		/// </summary>
		/// <param name="value">If set to <c>true</c> value.</param>
		void onChangeValue (bool value)
		{
			foreach (var item in objectsToActivate)
			{
				item.enabled = !value;
			}
		}
	}
}
