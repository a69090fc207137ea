/*
 * Draws and tracks the scratchable cover of one field. The cover image gets its own material,
 * whose clip texture is a render texture mask, and each stroke stamps a soft circle into that
 * mask. Completion points are given in cell fractions and scaled to pixels, and each one loses
 * value when a stroke lands on it. The field counts as scratched when every point falls below the
 * threshold. FadeOut then tweens the cover to transparent and sets IsScratched, while Reset clears
 * the mask and the points and brings the cover back.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Scratch
{
	public class ScratchMaskController : StrangeBehaviour
	{
		[SerializeField]
		private Image Foregorund;
		[SerializeField]
		private Material Material;

		[SerializeField]
		private Material UpdateMaskMaterial;

		private RenderTexture Mask;

		private Material MaskMaterialInst;

		private Texture2D circleTexture;

		/// <summary>
		/// Scale for the completion points; a point at (0.5, 0.5) becomes pixel (175, 175).
		/// </summary>
		float CellSize = 350f;
		/// <summary>
		/// Brush diameter in pixels, 65% of the cover sprite width; a 300 pixel sprite gives 195.
		/// </summary>
		int circleSize;

		private Tweener fadeOutTween = null;
		/// <summary>
		/// Completion points in pixels, kept in step with completionPixels, which holds each
		/// point's remaining value starting at 1.
		/// </summary>
		private List<Vector2> scratchCompletionPixels = new List<Vector2>();
		private List<float> completionPixels = new List<float>();

		/// <summary>
		/// Points given as fractions of the cell.
		/// </summary>
		[SerializeField]
		private List<Vector2> ScratchCompletionPoints;

		/// <summary>
		/// A point counts as scratched once its remaining value is below this.
		/// </summary>
		[SerializeField]
		private float scratchingValueThreshold;

		/// <summary>
		/// Scratch listens to this to count scratched fields.
		/// </summary>
		public NotifiableValue<bool> IsScratched = new NotifiableValue<bool>( false );


		protected override void Awake()
		{
			base.Awake();
			// Copies the material, so setting the clip texture affects only this field's cover.
			Foregorund.material = new Material( Material );
			circleSize = (int)( Foregorund.sprite.texture.width * 0.65f );
			// The mask matches the cover sprite's pixel size and has a 24-bit depth buffer.
			Mask = new RenderTexture( Foregorund.sprite.texture.width, Foregorund.sprite.texture.height, 24 );
			// The points are built before Reset, which refills their values and recalculates
			// IsScratched.
			CalculateScratchingCompletionPixels();
			Reset();
			// The radius is half the brush size, so the circle spans the whole texture.
			GenerateCircle( circleSize / 2f );
			MaskMaterialInst = new Material( UpdateMaskMaterial );
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			Mask.Release();
		}

		private void ResetMask()
		{
			Graphics.SetRenderTarget( Mask );
			// Clears both depth and colour to black, then unsets the render target.
			GL.Clear( true, true, Color.black );
			Graphics.SetRenderTarget( null );
		}

		private void CalculateScratchingCompletionPixels()
		{
			foreach ( var scratchCompletionPoint in ScratchCompletionPoints )
			{
				Vector2 completionPixel = new Vector2( scratchCompletionPoint.x * CellSize, scratchCompletionPoint.y * CellSize );
				scratchCompletionPixels.Add( completionPixel );
				completionPixels.Add( 1f );
			}
		}

		private void GenerateCircle( float maxRange )
		{
			circleTexture = new Texture2D( circleSize, circleSize );
			var center = new Vector2( circleSize / 2f, circleSize / 2f );

			for ( int x = 0; x < circleSize; x++ )
			{
				for ( int y = 0; y < circleSize; y++ )
				{
					// Range is the distance from the centre divided by the radius, clamped to
					// 0..1. Alpha is 0 inside half the radius and rises linearly to 1 at the edge;
					// at 0.75 of the radius the alpha is 0.5.
					float range = Mathf.Clamp01( Vector2.Distance( center, new Vector2( x, y ) ) / maxRange );
					Color col = new Color( 0f, 0f, 0f, range < 0.5f ? 0f : ( range - 0.5f ) / 0.5f );

					circleTexture.SetPixel( x, y, col );
				}
			}
			circleTexture.Apply();
		}

		public void FadeOut()
		{
			// A fade that is already running is not restarted.
			if ( fadeOutTween == null )
			{
				fadeOutTween = Foregorund.DOColor( new Color( 1f, 1f, 1f, 0f ), 0.5f );
				fadeOutTween.OnComplete( OnFadeOutComplete );
			}
		}

		private void OnFadeOutComplete()
		{
			// IsScratched changes only when the fade ends, so listeners see it after the cover is
			// gone.
			IsScratched.Value = true;
			fadeOutTween = null;
		}

		public void UpdateMaskInPoint( Vector2 click )
		{
			click = ConvertClickPos( click );
			Vector2 size = transform.parent.GetComponent<RectTransform>().sizeDelta;
			// These ratios map field-local units to screen pixels for the stamp; for example, a
			// 1080 pixel screen width over a 360 wide field gives 3.
			float xRatio = Screen.width / size.x;
			float yRatio = Screen.height / size.y;

			// The stamp rectangle is the brush size scaled by the ratios and offset by half a
			// ratio. It is drawn through MaskMaterialInst.
			Rect dest = new Rect( click.x * xRatio - xRatio * 0.5f, click.y * yRatio - yRatio * 0.5f, circleSize * xRatio, circleSize * yRatio );
			RenderTexture.active = Mask;
			GL.PushMatrix();
			// LoadPixelMatrix sets up pixel coordinates for DrawTexture; the push and pop restore
			// the previous matrix.
			GL.LoadPixelMatrix();
			Graphics.DrawTexture( dest, circleTexture, MaskMaterialInst );

			GL.PopMatrix();
			RenderTexture.active = null;

			// The completion check uses a square of 70% of the brush size, with the shifted click
			// as its corner.
			float checkSize = circleSize * 0.7f;
			CheckScratchedPoint( new Rect( click, new Vector2( checkSize, checkSize ) ) );
			Foregorund.material.SetTexture( "_ClipTex", Mask );
		}

		private Vector2 ConvertClickPos( Vector2 click )
		{
			// Subtracting the negated vector adds half the brush size to both coordinates.
			click -= -new Vector2( circleSize / 2f, circleSize / 2f );
			return click;
		}

		private void CheckScratchedPoint( Rect pos )
		{
			for ( int i = 0; i < scratchCompletionPixels.Count; i++ )
			{
				if ( pos.Contains( scratchCompletionPixels[i] ) )
				{
					// Each hit subtracts the brush texture's alpha, read at the rectangle's corner
					// coordinates, from that point's value.
					completionPixels[i] -= circleTexture.GetPixel( (int)pos.x, (int)pos.y ).a;
				}
			}
		}

		public bool CheckIsScratched()
		{
			// With no completion points, the field reports as scratched.
			bool checkIsScratched = true;
			for ( int i = 0; i < scratchCompletionPixels.Count; i++ )
			{
				// Stops at the first point still at or above the threshold.
				checkIsScratched = completionPixels[i] < scratchingValueThreshold;
				if ( ! checkIsScratched )
				{
					break;
				}
			}
			return checkIsScratched;
		}

		private void ResetAndApplyMask()
		{
			ResetMask();
			for( int i = 0; i < completionPixels.Count; i++ )
			{
				completionPixels[i] = 1f;
			}
			Foregorund.material.SetTexture( "_ClipTex", Mask );
			// After the reset every point is at 1, so IsScratched becomes false unless the
			// threshold is above 1 or there are no points.
			IsScratched.Value = CheckIsScratched();
		}

		public void Reset( float time = 0 )
		{
			ResetAndApplyMask();
			// Tweens the cover back to opaque white over the given time; ResetWithAnimation passes
			// 0.5.
			Foregorund.DOColor( Color.white, time );
		}
	}
}
