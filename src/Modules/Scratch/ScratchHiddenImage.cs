/*
 * A write-only sprite property that puts a reward icon into the Image on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Scratch
{
	public class ScratchHiddenImage : MonoBehaviour
	{
		public Sprite sprite { set { GetComponent<Image>().sprite = value; } }		
	}
}
