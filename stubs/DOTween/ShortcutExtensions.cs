// Stand-in for DOTween: the shortcut tweens on engine and UI objects (target = the object, so DOKill/DOTween.Kill(object) find them).
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return DOTween.Make<Vector3, VectorOptions>(() => target.position, x => target.position = x, endValue, duration, SnapLerp(snapping)).SetTarget(target);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return DOTween.Make<Vector3, VectorOptions>(() => target.localPosition, x => target.localPosition = x, endValue, duration, SnapLerp(snapping)).SetTarget(target);
		}

		public static TweenerCore<float, float, FloatOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.Make<float, FloatOptions>(() => target.localPosition.x, x =>
			{
				Vector3 p = target.localPosition;
				p.x = Lerp.Snap(x, snapping);
				target.localPosition = p;
			}, endValue, duration, Lerp.Float).SetTarget(target);
		}

		public static TweenerCore<float, float, FloatOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.Make<float, FloatOptions>(() => target.localPosition.y, y =>
			{
				Vector3 p = target.localPosition;
				p.y = Lerp.Snap(y, snapping);
				target.localPosition = p;
			}, endValue, duration, Lerp.Float).SetTarget(target);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Make<Vector3, VectorOptions>(() => target.localScale, x => target.localScale = x, endValue, duration, Lerp.Vector3).SetTarget(target);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		// Fast turns each euler angle the short way round; WorldAxisAdd adds endValue to the angles
		public static TweenerCore<Vector3, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			Func<Vector3, Vector3, float, Vector3> lerp;
			if (mode == RotateMode.Fast)
				lerp = (a, b, e) => new Vector3(a.x + ShortAngle(a.x, b.x) * e, a.y + ShortAngle(a.y, b.y) * e, a.z + ShortAngle(a.z, b.z) * e);
			else
				lerp = (a, b, e) => new Vector3(a.x + b.x * e, a.y + b.y * e, a.z + b.z * e);
			return DOTween.Make<Vector3, QuaternionOptions>(() => target.rotation.eulerAngles, x => target.rotation = Quaternion.Euler(x.x, x.y, x.z), endValue, duration, lerp).SetTarget(target);
		}

		// the scale swings vibrato times around its start by up to punch, dying out towards the end
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			// DOTween's DOPunchScale returns Tweener and moves through precomputed punch points;
			// here the offset is a damped sine, sin(e·π·vibrato)·(1−e), so vibrato 10 gives ten
			// half swings.
			return DOTween.Make<Vector3, VectorOptions>(() => target.localScale, x => target.localScale = x, punch, duration, (a, b, e) =>
			{
				float swing = (float)Math.Sin(e * Math.PI * vibrato) * (1f - e);
				if (swing < 0f)
					swing *= elasticity;
				return new Vector3(a.x + b.x * swing, a.y + b.y * swing, a.z + b.z * swing);
			}).SetEase(Ease.Linear).SetTarget(target);
		}

		// the local position jumps vibrato times to points up to strength away in the x/y plane, then settles back
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false)
		{
			// DOTween's DOShakePosition returns Tweener, has a fadeOut argument and picks each
			// direction at random within randomness; here the fade always applies and each jump
			// turns by a fixed π − randomness·π/360 (randomness 90 gives 3π/4), so a shake repeats
			// exactly and z never moves.
			return DOTween.Make<Vector3, VectorOptions>(() => target.localPosition, x => target.localPosition = x, Vector3.zero, duration, (a, b, e) =>
			{
				int step = Math.Min((int)(e * vibrato), vibrato - 1);
				double angle = step * (Math.PI - randomness * Math.PI / 360.0);
				float reach = e >= 1f ? 0f : strength * (1f - e);
				return new Vector3(Lerp.Snap(a.x + reach * (float)Math.Cos(angle), snapping), Lerp.Snap(a.y + reach * (float)Math.Sin(angle), snapping), a.z);
			}).SetEase(Ease.Linear).SetTarget(target);
		}

		// moves along straight lines from the current position through the path's points at even speed
		public static TweenerCore<Vector3, Vector3, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
		{
			// DOTween's DOPath returns TweenerCore<Vector3, Path, PathOptions> and gives pathType,
			// pathMode and resolution defaults; here all three must be passed and only straight
			// segments are made.
			return DOTween.Make<Vector3, PathOptions>(() => target.position, x => target.position = x, path[path.Length - 1], duration, (a, b, e) =>
			{
				float total = 0f;
				Vector3 prev = a;
				foreach (var p in path)
				{
					total += Vector3.Distance(prev, p);
					prev = p;
				}
				float left = total * Mathf.Clamp01(e);
				prev = a;
				foreach (var p in path)
				{
					float d = Vector3.Distance(prev, p);
					if (d > 0f && left <= d)
						return Lerp.Vector3(prev, p, left / d);
					left -= d;
					prev = p;
				}
				return prev;
			}).SetTarget(target);
		}

		public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return DOTween.Make<Vector2, VectorOptions>(() => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration, (a, b, e) =>
			{
				Vector2 v = Lerp.Vector2(a, b, e);
				return new Vector2(Lerp.Snap(v.x, snapping), Lerp.Snap(v.y, snapping));
			}).SetTarget(target);
		}

		public static TweenerCore<float, float, FloatOptions> DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.Make<float, FloatOptions>(() => target.anchoredPosition.x, x =>
			{
				Vector2 p = target.anchoredPosition;
				p.x = Lerp.Snap(x, snapping);
				target.anchoredPosition = p;
			}, endValue, duration, Lerp.Float).SetTarget(target);
		}

		public static TweenerCore<float, float, FloatOptions> DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.Make<float, FloatOptions>(() => target.anchoredPosition.y, y =>
			{
				Vector2 p = target.anchoredPosition;
				p.y = Lerp.Snap(y, snapping);
				target.anchoredPosition = p;
			}, endValue, duration, Lerp.Float).SetTarget(target);
		}

		public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic target, float endValue, float duration)
		{
			return DOTween.ToAlpha(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);
		}

		public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic target, Color endValue, float duration)
		{
			return DOTween.To(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);
		}

		public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration).SetTarget(target);
		}

		public static TweenerCore<Color, Color, ColorOptions> DOFade(this SpriteRenderer target, float endValue, float duration)
		{
			return DOTween.ToAlpha(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);
		}

		public static TweenerCore<Vector2, Vector2, VectorOptions> DOOffset(this Material target, Vector2 endValue, float duration)
		{
			return DOTween.To(() => target.mainTextureOffset, x => target.mainTextureOffset = x, endValue, duration).SetTarget(target);
		}

		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.Kill(target, complete);
		}

		public static int DOKill(this Material target, bool complete = false)
		{
			return DOTween.Kill(target, complete);
		}

		private static Func<Vector3, Vector3, float, Vector3> SnapLerp(bool snapping)
		{
			return (a, b, e) =>
			{
				Vector3 v = Lerp.Vector3(a, b, e);
				return snapping ? new Vector3(Lerp.Snap(v.x, true), Lerp.Snap(v.y, true), Lerp.Snap(v.z, true)) : v;
			};
		}

		private static float ShortAngle(float from, float to)
		{
			float d = (to - from) % 360f;
			return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
		}
	}
}
