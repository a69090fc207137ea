// Stand-in for DOTween: the DOTween entry point; keeps the playing tweens and advances them on every engine frame (Host.FrameUpdate) by Time.deltaTime.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		private static readonly List<Tween> tweens = new List<Tween>();

		internal static void Add(Tween tween)
		{
			tweens.Add(tween);
			Host.FrameUpdate -= Update;
			Host.FrameUpdate += Update;
		}

		internal static void Remove(Tween tween)
		{
			tweens.Remove(tween);
		}

		private static void Update()
		{
			foreach (var tween in tweens.ToArray())
			{
				if (!tween.active || !tween.isPlaying || tween.bornFrame == Time.frameCount)
					continue;
				if (tween.target is UnityEngine.Object && (UnityEngine.Object)tween.target == null)
				{
					tween.DoKill(false);
					continue;
				}
				try
				{
					tween.Update(tween.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
				}
				catch (Exception e)
				{
					Debug.LogWarning("DOTween: a tween was killed after an error: " + e);
					tween.DoKill(false);
				}
			}
		}

		internal static TweenerCore<T, T, TPlugOptions> Make<T, TPlugOptions>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp) where TPlugOptions : struct
		{
			var tween = new TweenerCore<T, T, TPlugOptions> { getter = getter, setter = setter, endValue = endValue, duration = duration, read = v => v, lerp = lerp };
			Add(tween);
			return tween;
		}

		public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Make<float, FloatOptions>(getter, setter, endValue, duration, Lerp.Float);
		}

		public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return Make<int, NoOptions>(getter, setter, endValue, duration, (a, b, e) => (int)Math.Round(a + (b - a) * (double)e));
		}

		public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
		{
			return Make<Vector2, VectorOptions>(getter, setter, endValue, duration, Lerp.Vector2);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return Make<Vector3, VectorOptions>(getter, setter, endValue, duration, Lerp.Vector3);
		}

		public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return Make<Color, ColorOptions>(getter, setter, endValue, duration, Lerp.Color);
		}

		public static TweenerCore<Color, Color, ColorOptions> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
		{
			var tween = Make<Color, ColorOptions>(getter, setter, new Color(0f, 0f, 0f, endValue), duration, (a, b, e) =>
			{
				Color c = getter();
				c.a = Lerp.Float(a.a, b.a, e);
				return c;
			});
			tween.plugOptions.alphaOnly = true;
			return tween;
		}

		public static Sequence Sequence()
		{
			var sequence = new Sequence();
			Add(sequence);
			return sequence;
		}

		// kills the tweens whose target is targetOrId (completing them first if asked); returns how many
		public static int Kill(object targetOrId, bool complete = false)
		{
			int count = 0;
			foreach (var tween in tweens.ToArray())
			{
				// Only the target is compared here, since tweens have no id field; real
				// DOTween.Kill also matches tweens whose id equals targetOrId.
				if (tween.active && tween.target == targetOrId)
				{
					tween.DoKill(complete);
					count++;
				}
			}
			return count;
		}

		public static int KillAll(bool complete = false)
		{
			var all = tweens.ToArray();
			foreach (var tween in all)
			{
				tween.DoKill(complete);
			}
			return all.Length;
		}
	}

	internal static class Lerp
	{
		public static float Float(float a, float b, float e)
		{
			return a + (b - a) * e;
		}

		public static Vector2 Vector2(Vector2 a, Vector2 b, float e)
		{
			return new Vector2(Float(a.x, b.x, e), Float(a.y, b.y, e));
		}

		public static Vector3 Vector3(Vector3 a, Vector3 b, float e)
		{
			return new Vector3(Float(a.x, b.x, e), Float(a.y, b.y, e), Float(a.z, b.z, e));
		}

		public static Color Color(Color a, Color b, float e)
		{
			return new Color(Float(a.r, b.r, e), Float(a.g, b.g, e), Float(a.b, b.b, e), Float(a.a, b.a, e));
		}

		public static float Snap(float v, bool snapping)
		{
			return snapping ? (float)Math.Round(v) : v;
		}
	}
}
