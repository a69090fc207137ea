// Stand-in for Unity UI: the layout components as plain holders of their settings (no layout pass is run) and LayoutUtility.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public interface ILayoutElement
	{
		float preferredWidth { get; }
		float preferredHeight { get; }
	}

	public class LayoutElement : UIBehaviour
	{
		[SerializeField] private float m_PreferredWidth = -1f;
		[SerializeField] private float m_PreferredHeight = -1f;

		public float preferredWidth { get { return m_PreferredWidth; } set { m_PreferredWidth = value; } }

		public float preferredHeight { get { return m_PreferredHeight; } set { m_PreferredHeight = value; } }
	}

	/// <summary>
	/// Layout groups are not layout elements here, so LayoutUtility reports no size for them,
	/// unlike Unity, where a group's preferred size comes from its children.
	/// </summary>
	public abstract class LayoutGroup : UIBehaviour
	{
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField] protected float m_Spacing;

		public float spacing { get { return m_Spacing; } set { m_Spacing = value; } }
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class GridLayoutGroup : LayoutGroup
	{
		[SerializeField] protected Vector2 m_CellSize = new Vector2(100f, 100f);

		public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
	}

	public static class LayoutUtility
	{
		public static float GetPreferredWidth(RectTransform rect)
		{
			float width = 0f;
			foreach (var component in rect.GetComponents<Component>())
			{
				var element = component as LayoutElement;
				if (element != null && element.enabled && element.preferredWidth >= 0f)
					return element.preferredWidth;
				var layoutElement = component as ILayoutElement;
				if (layoutElement != null)
					width = Mathf.Max(width, layoutElement.preferredWidth);
			}
			return width;
		}
	}
}
