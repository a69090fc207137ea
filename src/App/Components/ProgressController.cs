/*
 * Exposes the progress bar Image's fillAmount as Value, which Image keeps within 0–1;
 * ProgressBarImage must be assigned before Value is used.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Assets.Scripts.Billiards.App.Components {
	public class ProgressController : StrangeBehaviour {
		[Inject]
		public ConfigModel ConfigModel {get;set;}

		public Image ProgressBarImage;

		public float Value {
			get {
				return ProgressBarImage.fillAmount;
			}
			set {
				ProgressBarImage.fillAmount = value;
			}
		}

	
	}
}
