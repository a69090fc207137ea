/*
 * Fades one meter segment image between full and half opacity over half a second, starting dimmed;
 * each fade kills the running tween first, so fades never stack.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Assets.Table.StrengthMetter
{
	public class StrengthMetterPart : MonoBehaviour 
	{
		[SerializeField] private Image image;

		public void Start()
		{
			dehighlight();
		}

		private void OnDestroy()
		{
			image.DOKill();
		}

		public void highlight()
		{
			image.DOKill();
			image.DOFade(1, 0.5f);
		}

		public void dehighlight()
		{
			image.DOKill();
			image.DOFade(0.5f, 0.5f);
		}

		public float height
		{
			get
			{
				return image.rectTransform.rect.height;
			}
		}

		public float width
		{
			get
			{
				return image.rectTransform.rect.width;
			}
		}
	}
}
