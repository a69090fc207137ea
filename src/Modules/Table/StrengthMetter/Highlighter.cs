/*
 * Fades a color's alpha between a highlight and a dehighlight level through getter and setter
 * delegates. It tracks the last requested state, so repeated calls in the same direction start no
 * new tween.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.Table.StrengthMetter
{
	class Highlighter : IHighlighter
	{
		private Func<Color> getter;
		private Action<Color> setter;
		/// <summary>
		/// Starts true, so highlight does nothing until a dehighlight has run.
		/// </summary>
		private bool isHighlighter = true;
		private float duration = 0.5f;
		private float highlightAlpha = 1.0f;
		private float dehighlightAlpha = 0.5f;

		public Highlighter( Func<Color> getter, Action<Color> setter, float duration, float dehighlightAlpha = 0.5f, float highlightAlpha = 1f)
		{
			this.getter = getter;
    		this.setter = setter;
			this.duration = duration;
			this.dehighlightAlpha = dehighlightAlpha;
			this.highlightAlpha = highlightAlpha;
		}

		public void highlight()
		{
			if (!isHighlighter)
			{
				DOTween.ToAlpha( ()=> getter() , x=> setter(x) , highlightAlpha, duration);
				isHighlighter = true;
			}
		}

		public void dehighlight()
		{
			dehighlight(duration);
		}

		public void dehighlight(float time)
		{
			if (isHighlighter)
			{
				DOTween.ToAlpha( ()=> getter() , x=> setter(x) , dehighlightAlpha, time);
				isHighlighter = false;
			}
		}
	}
}
