using System.Linq;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Controllers
{
	// Holds a prepared offer window until every ICanShow condition on this object allows it, then shows it.
	public class ShowSpecialOfferController : StrangeBehaviour
	{
		[Inject]
		public ShowWindowSignal ShowWindowSignal { get; set; }

		private GameObject window;

		public void PrepareWindow(GameObject window)
		{
			this.window = window;
		}

		private void Update()
		{
			if (window == null || !GetComponents<ICanShow>().All(condition => condition.CanShow()))
			{
				return;
			}

			window.SetActive(true);
			ShowWindowSignal.Dispatch(new WindowContentVO(window, true, Window.OTHER, true));
			window = null;
			Destroy(gameObject);
		}
	}
}
