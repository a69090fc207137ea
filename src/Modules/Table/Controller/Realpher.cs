using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Controller
{
	// Sets the alpha of every sprite below this object
	public class Realpher : MonoBehaviour
	{
		public void SetAlpha(float alpha)
		{
			foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>())
			{
				Color color = sprite.color;
				color.a = alpha;
				sprite.color = color;
			}
		}
	}
}
