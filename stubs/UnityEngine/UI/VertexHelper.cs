// Stand-in for Unity UI: VertexHelper, the vertices and triangle indices a Graphic's mesh is built from.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class VertexHelper
	{
		private readonly List<UIVertex> verts = new List<UIVertex>();
		private readonly List<int> indices = new List<int>();

		public void Clear()
		{
			verts.Clear();
			indices.Clear();
		}

		public void AddVert(UIVertex v)
		{
			verts.Add(v);
		}

		public void AddTriangle(int idx0, int idx1, int idx2)
		{
			indices.Add(idx0);
			indices.Add(idx1);
			indices.Add(idx2);
		}

		public void SetUIVertex(UIVertex vertex, int i)
		{
			verts[i] = vertex;
		}

		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			foreach (var i in indices)
				stream.Add(verts[i]);
		}

		public void AddUIVertexStream(List<UIVertex> verts, List<int> indices)
		{
			int offset = this.verts.Count;
			this.verts.AddRange(verts);
			foreach (var i in indices)
				this.indices.Add(offset + i);
		}
	}
}
