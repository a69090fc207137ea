/*
 * Loads a flag sprite from Resources by appending the country to the flags folder, and shows the
 * object only if one was found.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Components {
	public class FlagImageController:MonoBehaviour {
		public void SetFlag(string country)
		{
			string resourcePath = "DynamicTextures/Flags/";
			string stringPath = resourcePath + country;
			Sprite sprite = Resources.Load<Sprite>(stringPath);
			if (sprite != null) {
				gameObject.SetActive (true);
			}
			else
				gameObject.SetActive (false);
			// Assigned even when null, so the Image never keeps an earlier flag.
			GetComponent<Image>().sprite = sprite;
		}
	}
}
