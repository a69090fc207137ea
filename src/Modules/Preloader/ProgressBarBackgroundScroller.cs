using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Preloader
{
	/// <summary>
	/// This class is to give the prelader a cool scrolling background.
	/// </summary>
	public class ProgressBarBackgroundScroller : MonoBehaviour
	{
		private Material material;
		protected void Start ()
		{
			material = GetComponent<Image>().material;
			material.SetTextureOffset("_MainTex", new Vector2(0, 0));
			material.DOOffset(new Vector2(240, 0), 120);
		}

		public void OnDestroy()
		{
			if (material != null )
			{
				material.DOKill();
			}
		}
	}
}
