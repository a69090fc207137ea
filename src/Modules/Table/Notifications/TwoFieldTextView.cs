/*
 * Sets the vocabulary keys of a main and a secondary text setter; the setters produce the shown
 * text themselves.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.Notifications
{
	public class TwoFieldTextView : StrangeBehaviour
	{
		[SerializeField]
		private VocabularyTextSetter MainText;

		[SerializeField]
		private VocabularyTextSetter SubText;

		public void SetTexts(string mainText, string subText)
		{
			this.MainText.IDS = mainText;
			this.SubText.IDS = subText;
		}
	}
}
