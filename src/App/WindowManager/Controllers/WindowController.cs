/*
 * Default window behaviour: it shows and hides the window by toggling its object, and sets the
 * draw order through an attached Canvas. Without a Canvas, SetWindowOrder does nothing.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.WindowManager.Controllers
{
	public class WindowController : StrangeBehaviour
	{
		public virtual void Activate()
		{
			gameObject.SetActive(true);
		}

		public virtual void Deactivate()
		{
			gameObject.SetActive(false);
		}

		public virtual void SetWindowOrder(int order)
		{
			var canvas = GetComponent<Canvas>();
			if (canvas != null)
			{
				canvas.sortingOrder = order;
			}
		}
	}
}
