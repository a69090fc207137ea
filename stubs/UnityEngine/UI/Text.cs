// Stand-in for Unity UI: Text, a Graphic showing a string; its preferred size is estimated from the text length and font size.
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic, ILayoutElement
	{
		[SerializeField] private int m_FontSize = 14;
		[SerializeField] protected string m_Text = string.Empty;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }

		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }

		public virtual float preferredWidth
		{
			get
			{
				int longest = 0;
				foreach (var line in m_Text.Split('\n'))
					longest = System.Math.Max(longest, line.Length);
				return longest * fontSize * 0.5f;
			}
		}

		public virtual float preferredHeight { get { return m_Text.Split('\n').Length * fontSize * 1.15f; } }
	}
}
