/*
 * Shows exactly one of two images according to a Toggle on the same object: ActiveImage when it is
 * on and InactiveImage when it is off. Start subscribes and applies the current state once, and
 * nothing is wired when no Toggle is found.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{
	public class ReplaceImageOnToggle : MonoBehaviour
	{
		[SerializeField]
		private Image InactiveImage;
		[SerializeField]
		private Image ActiveImage;
		private Toggle Toggle;
		public void Start ()
		{
			Toggle = GetComponent<Toggle>();
			if(Toggle)
			{
				Toggle.onValueChanged.AddListener(OnChangeValue);
				OnChangeValue(Toggle.isOn);
			}
		}
		public void OnDestroy()
		{
			if(Toggle)
			{
				Toggle.onValueChanged.RemoveListener(OnChangeValue);
			}
		}
		public void OnChangeValue(bool active)
		{
			if (active)
			{
				InactiveImage.enabled = false;
				ActiveImage.enabled = true;
			}
			else
			{
				InactiveImage.enabled = true;
				ActiveImage.enabled = false;
			}
		}
	}
}
