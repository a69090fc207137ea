/*
 * Holds the text, color and size settings for a bitmap-font label.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Components
{
	public class GDBitmapFont : MonoBehaviour
	{
		public string text;
		public Color color = Color.white;
		public int fontSize;
		public int maximumFontSize;

		/// <summary>
		/// maximumFontSize caps fontSize only when it is positive. For example, size 40 with max 32
		/// gives 32, and with max 0 gives 40.
		/// </summary>
		public int BestFit
		{
			get { return maximumFontSize > 0 && maximumFontSize < fontSize ? maximumFontSize : fontSize; }
		}
	}
}
