// Stand-in for Unity UI: Image, a Graphic showing a Sprite (simple, sliced, tiled or filled).
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic, ILayoutElement
	{
		public enum Type
		{
			Simple,
			Sliced,
			Tiled,
			Filled
		}

		[SerializeField] private Sprite m_Sprite;
		[SerializeField] private Type m_Type;
		[SerializeField] private float m_FillAmount = 1f;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

		public Type type { get { return m_Type; } set { m_Type = value; } }

		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

		public float preferredWidth { get { return sprite == null ? 0f : sprite.rect.width; } }

		public float preferredHeight { get { return sprite == null ? 0f : sprite.rect.height; } }

		public void SetNativeSize()
		{
			// Only the size is set, and the anchors stay as they are, unlike Unity, which first
			// sets anchorMax to anchorMin.
			if (sprite != null)
				rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}
}
