/*
 * Shows a texture in a RawImage cropped to its centred square, and gives each quad corner a fixed
 * 0–1 coordinate in the mesh's uv1 channel. SetCenterTexture picks the crop through uvRect and
 * then assigns the texture. OnPopulateMesh lets the base class build the quad and then rewrites
 * uv1 on its four vertices, whatever uvRect is.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Common.Helpers
{
	public class AvatarRawImage : RawImage
	{
		public void SetCenterTexture(Texture texture)
		{
			if (texture != null)
			{
				// Landscape crop, for example 200x100: scale 0.5, offset 0.5, so the rect starts
				// at x 0.25 and spans width 0.5, which is the middle half.
				if (texture.width > texture.height)
				{
					var scale = (float)texture.height / (float)texture.width;
					var offset = 1f - scale;
					uvRect = new Rect(offset / 2f, 0f, scale, 1f);
				}
				else if (texture.height > texture.width)
				{
					// Portrait crop works the same way along y. A square texture takes the last
					// branch and shows in full.
					var scale = (float)texture.width / (float)texture.height;
					var offset = 1f - scale;
					uvRect = new Rect(0f, offset / 2f, 1f, scale);
				}
				else
				{
					uvRect = new Rect(0, 0, 1, 1);
				}

				this.texture = texture;
			}
		}

		protected override void OnPopulateMesh(VertexHelper vh)
		{
			base.OnPopulateMesh(vh);

			// The stream lists the quad as two triangles over the vertex indices 0,1,2,2,3,0. That
			// is why six stream entries map back to only four SetUIVertex indices.
			var vertices = new List<UIVertex>();
			vh.GetUIVertexStream(vertices);

			var vertex = vertices[0];
			vertex.uv1 = new Vector2(0f, 0f);
			vh.SetUIVertex(vertex, 0);

			vertex = vertices[1];
			vertex.uv1 = new Vector2(0f, 1f);
			vh.SetUIVertex(vertex, 1);

			vertex = vertices[2];
			vertex.uv1 = new Vector2(1f, 1f);
			vh.SetUIVertex(vertex, 2);

			vertex = vertices[3];
			vertex.uv1 = new Vector2(1f, 1f);
			vh.SetUIVertex(vertex, 2);

			vertex = vertices[4];
			vertex.uv1 = new Vector2(1f, 0f);
			vh.SetUIVertex(vertex, 3);

			vertex = vertices[5];
			vertex.uv1 = new Vector2(0f, 0f);
			vh.SetUIVertex(vertex, 0);
		}
	}
}
