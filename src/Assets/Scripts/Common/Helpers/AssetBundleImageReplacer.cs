/*
 * Looks up a sprite by the serialized asset name through the injected asset manager once, at
 * Start, and assigns it to whichever of Image, RawImage or SpriteRenderer is on the object. A
 * missing sprite is only logged.
 */
using Assets.Scripts.Billiards.Modules.Preloader;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Common.Helpers
{
	public class AssetBundleImageReplacer : StrangeBehaviour
	{
		[SerializeField]
		private string assetName;

		[Inject]
		public BilliardsAssetManager BilliardsAssetManager { get; set; }

		protected override void Start()
		{
			base.Start();

			var sprite = BilliardsAssetManager.GetByName<Sprite>(this.assetName);

			if (null == sprite)
			{
				Debug.Log("Missing Asset: " + this.assetName + " for: " + gameObject.name);
			}

			var image = GetComponent<Image>();

			if (image)
			{
				image.sprite = sprite;
			}

			var texture = GetComponent<RawImage>();

			// RawImage needs the sprite's texture, so it is left unchanged when the lookup failed,
			// while Image and SpriteRenderer receive null.
			if (texture && null != sprite)
			{
				texture.texture = sprite.texture;
			}

			var spriteRender = GetComponent<SpriteRenderer>();

			if (spriteRender)
			{
				spriteRender.sprite = sprite;
			}
		}
	}
}
