/*
 * Plays endless two-second loops that fade the sprite to transparent and grow it to scale 2.9. The
 * kill callbacks restore the colour and scale that Start recorded, so Start must run before Play
 * or Stop.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PocketDeclaration
{
	class Pulser : StrangeBehaviour {
		[SerializeField]
		SpriteRenderer spriteRenderer;

		Vector3 baseScale;

		Color baseColor;

		Tween tweenAlpha;

		protected override void Start()
		{
			base.Start ();
			baseScale = transform.localScale;
			baseColor = spriteRenderer.color;
		}

		public void Play() {
			tweenAlpha = DOTween.ToAlpha (() => spriteRenderer.color, x => spriteRenderer.color = x, 0f, 2f)
				.SetLoops (-1)
				.OnKill (() => spriteRenderer.color = baseColor);
			transform.DOScale (2.9f, 2f).SetLoops (-1).OnKill(()=>transform.localScale = baseScale);
		}

		public void Stop() {
			transform.DOKill();
			tweenAlpha.Kill ();
		}

		public void Reset() {
			// Stop comes first so the restored base colour and scale are the starting point of the
			// new loops.
			Stop ();
			Play ();
		}
	}
}
