// Stand-in for Unity UI: Graphic and MaskableGraphic, the drawable UI components (colour, material, mesh; nothing is drawn).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		private static Material defaultMaterial;

		[SerializeField] protected Material m_Material;
		[SerializeField] private Color m_Color = Color.white;

		/// <summary>
		/// Setting color or material only stores the value here; Unity also marks the graphic dirty
		/// so that it is rebuilt.
		/// </summary>
		public virtual Color color { get { return m_Color; } set { m_Color = value; } }

		public virtual Material material
		{
			get
			{
				if (m_Material != null)
					return m_Material;
				return defaultMaterial ?? (defaultMaterial = new Material(Shader.Find("UI/Default")));
			}
			set { m_Material = value; }
		}

		public RectTransform rectTransform { get { return transform as RectTransform; } }

		protected virtual void OnPopulateMesh(VertexHelper vh)
		{
			Rect r = rectTransform.rect;
			vh.Clear();
			vh.AddVert(Vertex(r.x, r.y, 0f, 0f));
			vh.AddVert(Vertex(r.x, r.y + r.height, 0f, 1f));
			vh.AddVert(Vertex(r.x + r.width, r.y + r.height, 1f, 1f));
			vh.AddVert(Vertex(r.x + r.width, r.y, 1f, 0f));
			vh.AddTriangle(0, 1, 2);
			vh.AddTriangle(2, 3, 0);
		}

		private UIVertex Vertex(float x, float y, float u, float v)
		{
			var vert = new UIVertex();
			vert.position = new Vector3(x, y, 0f);
			vert.color = color;
			vert.uv0 = new Vector2(u, v);
			return vert;
		}

		protected virtual void OnFillVBO(List<UIVertex> vbo)
		{
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}
}
