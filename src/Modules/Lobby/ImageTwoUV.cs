/*
 * Image subclass that writes a second UV channel, uv1, giving the quad's corners (0,0), (0,1),
 * (1,1) and (1,0) whatever the sprite's own UVs are. It covers both the mesh path (OnPopulateMesh)
 * and the list path (OnFillVBO).
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
	public class ImageTwoUV : Image 
	{
		protected override void OnPopulateMesh(VertexHelper vh)
		{
			base.OnPopulateMesh(vh);

			List<UIVertex> uiVertexes = new List<UIVertex>();
			// The stream lists two triangles as six vertices, while SetUIVertex indexes the four
			// shared quad vertices. Stream entries 0 to 5 are therefore written back to indices 0,
			// 1, 2, 2, 3, 0, and the stream must hold at least six vertices.
			vh.GetUIVertexStream(uiVertexes);
			// Each stream vertex is copied, its uv1 changed, and written back whole, so its
			// position, colour and uv0 are kept.
			UIVertex l_vertex = uiVertexes[0];
			l_vertex.uv1 = new Vector2(0, 0);
			vh.SetUIVertex(l_vertex, 0);
			l_vertex = uiVertexes[1];
			l_vertex.uv1 = new Vector2(0, 1);
			vh.SetUIVertex(l_vertex, 1);
			l_vertex = uiVertexes[2];
			l_vertex.uv1 = new Vector2(1, 1);
			vh.SetUIVertex(l_vertex, 2);
			l_vertex = uiVertexes[3];
			l_vertex.uv1 = new Vector2(1, 1);
			vh.SetUIVertex(l_vertex, 2);
			l_vertex = uiVertexes[4];
			l_vertex.uv1 = new Vector2(1, 0);
			vh.SetUIVertex(l_vertex, 3);
			l_vertex = uiVertexes[5];
			l_vertex.uv1 = new Vector2(0, 0);
			vh.SetUIVertex(l_vertex, 0);
		}

		protected override void OnFillVBO(List<UIVertex> vbo)
		{
			// Only a single quad of exactly four vertices is changed; any other list is left as it
			// is.
			if(vbo.Count == 4)
		    {
				UIVertex l_vertex = vbo[0];
				l_vertex.uv1 = new Vector2(0, 0);
				vbo[0] = l_vertex;
				l_vertex = vbo[1];
				l_vertex.uv1 = new Vector2(0, 1);
				vbo[1] = l_vertex;
				l_vertex = vbo[2];
				l_vertex.uv1 = new Vector2(1, 1);
				vbo[2] = l_vertex;
				l_vertex = vbo[3];
				l_vertex.uv1 = new Vector2(1, 0);
				vbo[3] = l_vertex;
		    }
		}
	}
}
