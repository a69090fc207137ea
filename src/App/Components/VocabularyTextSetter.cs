/*
 * Shows a localized string on the same object's Text or GDBitmapFont component. It looks up the id
 * in the vocabulary service, fills in the format parameters, applies an optional formatter, then
 * notifies IAfterUpdateText components on this object and its parents. Setting any property,
 * calling Set, or a language change after Start has subscribed all refresh the text.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.App.Components
{
	public class VocabularyTextSetter : StrangeBehaviour
	{
		[SerializeField]
		private string ids;

		private ITextFormater textFormater;
		private List<string> parameters;

		[Inject]
		public IVocabularyService VocabularyService { get; set; }

		public string IDS
		{
			get { return ids; }
			set
			{
				ids = value;
				UpdateText();
			}
		}

		public ITextFormater TextFormater
		{
			get { return textFormater; }
			set
			{
				textFormater = value;
				UpdateText();
			}
		}

		public List<string> Parameters
		{
			get { return parameters; }
			set
			{
				parameters = value;
				UpdateText();
			}
		}

		/// <summary>
		/// Sets all three fields and then refreshes once, rather than three times through the
		/// properties. The params array is copied into a new list.
		/// </summary>
		public void Set(string ids, ITextFormater formater = null, params string[] parameters)
		{
			this.ids = ids;
			textFormater = formater;
			this.parameters = new List<string>(parameters);
			UpdateText();
		}

		protected override void Start()
		{
			base.Start();
			VocabularyService.LanguageChanged += OnLanguageChanged;
			UpdateText();
		}

		protected override void OnDestroy()
		{
			// The service is null if injection never happened, and then there is no subscription
			// to remove.
			if (VocabularyService != null)
			{
				VocabularyService.LanguageChanged -= OnLanguageChanged;
			}
			base.OnDestroy();
		}

		private void OnLanguageChanged(string language)
		{
			UpdateText();
		}

		private void UpdateText()
		{
			// Before injection, or with no id set, there is nothing to look up, so a setter called
			// early just stores its value.
			if (VocabularyService == null || ids == null)
			{
				return;
			}

			string text = VocabularyService.GetIDS(ids);
			if (parameters != null && parameters.Count > 0)
			{
				// Parameters fill {0}, {1} and so on in order; for example, "Win {0}" with ["50"]
				// gives "Win 50". A placeholder index beyond the list makes string.Format throw.
				text = string.Format(text, parameters.ToArray());
			}
			if (textFormater != null)
			{
				// The formatter runs after parameter substitution, so it sees the final string.
				text = textFormater.Format(text);
			}

			var label = GetComponent<Text>();
			if (label != null)
			{
				label.text = text;
			}
			var bitmapFont = GetComponent<GDBitmapFont>();
			if (bitmapFont != null)
			{
				bitmapFont.text = text;
			}
			// GetComponentsInParent starts from this object itself, so its own IAfterUpdateText
			// components are notified too.
			foreach (var listener in GetComponentsInParent<IAfterUpdateText>())
			{
				listener.AfterUpdateText();
			}
		}
	}
}
