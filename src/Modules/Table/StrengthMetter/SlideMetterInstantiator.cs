/*
 * On Awake, creates one child from the prefab for each configured sprite, in array order, sizing
 * each child to its sprite's pixel rect.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.StrengthMetter
{
	public class SlideMetterInstantiator : MonoBehaviour
	{
		[SerializeField] private Sprite[] sprites;
		[SerializeField] private GameObject prefabToInstantiate;

		public void Awake()
		{
			foreach (Sprite sprite in sprites)
			{
				GameObject newPart = GameObject.Instantiate(prefabToInstantiate);
				newPart.GetComponent<Image>().sprite = sprite;
				newPart.GetComponent<RectTransform>().sizeDelta = sprite.rect.size;
				newPart.transform.SetParent(this.transform, false);
			}
		}
	}
}
