/*
 * Replaces a UI Image's quad with a rectangular ring. The top and bottom strips span the full
 * width, and the side bands fill between them, leaving an empty central rectangle whose insets are
 * set by left, right, top and bottom. OnPopulateMesh lets the base Image build its quad and reads
 * size and UV rect from that vertex stream. It then appends eight inset vertices, remaps their UVs
 * into the sprite's UV rect and rebuilds the mesh from the combined list with its own triangle
 * indices.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.App.Components {
	public class DonutImage : Image {

		/// <summary>
		/// Insets are fractions of the rect's height (bottom, top) or width (left, right), and
		/// their UVs use the same fractions of the sprite's UV rect.
		/// </summary>
		[SerializeField]
		public float bottom = 0.167f;
		[SerializeField]
		public float left = 0.094f;
		[SerializeField]
		public float right = 0.094f;
		[SerializeField]
		public float top = 0.208f;

		protected override void OnPopulateMesh(VertexHelper vh)
		{
			base.OnPopulateMesh (vh);

			var newVerts = new List<UIVertex>();

			var uiVertexStream = new List<UIVertex>();
			// The stream is a triangle list; the helpers below take vertex 0 as one corner and
			// vertices 2 and 1 as the ones offset from it in x and in y.
			vh.GetUIVertexStream(uiVertexStream);

			float width = GetWidth(uiVertexStream);
	        float height = GetHeight(uiVertexStream);

			float uvWidth = GetUVWidth(uiVertexStream);
			float uvHeight = GetUVHeight(uiVertexStream);
			float uvOffsetX = GetUVOffsetX(uiVertexStream);
			float uvOffsetY = GetUVOffsetY(uiVertexStream);

			foreach (var vert in uiVertexStream) {
				newVerts.Add (vert);
				Debug.Log (string.Format ("{0} {1}", vert.position, vert.uv0), this);
			}

			// Vertices 6 to 9 are the inner corners: bottom-left, top-left, top-right,
			// bottom-right. Positions are built around the origin, so they line up with the base
			// quad only when the rect's pivot is centred. Example: a 200×100 rect with left 0.094
			// and bottom 0.167 puts vertex 6 at (-81.2, -33.3).
			newVerts.Add (
				new UIVertex() {
					position = new Vector3(width / - 2 + left * width, height / -2 + bottom * height, 0),
					uv0 = new Vector2( left, bottom),
					color = new Color32(255, 255, 255, 255),
					tangent = new Vector4(1, 0, 0, -1),
					normal = new Vector3(0, 0, -1)
				}
			);
			newVerts.Add (
				new UIVertex() {
					position = new Vector3(width / - 2 + left * width, height / 2 - top * height, 0),
					uv0 = new Vector2( left, 1 - top),
					color = new Color32(255, 255, 255, 255),
					tangent = new Vector4(1, 0, 0, -1),
					normal = new Vector3(0, 0, -1)
				}
			);
			newVerts.Add (
				new UIVertex() {
					position = new Vector3(width / 2 - right * width, height / 2 - top * height, 0),
					uv0 = new Vector2( 1 - right, 1 - top),
					color = new Color32(255, 255, 255, 255),
					tangent = new Vector4(1, 0, 0, -1),
					normal = new Vector3(0, 0, -1)
				}
			);
			newVerts.Add (
				new UIVertex() {
					position = new Vector3(width / 2 - right * width, height / - 2 + bottom * height, 0),
					uv0 = new Vector2( 1 - right, bottom),
					color = new Color32(255, 255, 255, 255),
					tangent = new Vector4(1, 0, 0, -1),
					normal = new Vector3(0, 0, -1)
				}
			);
			// Vertices 10 to 13 sit on the outer left and right edges at the bottom and top inset
			// heights, so the side bands and the full-width strips share edges.
			newVerts.Add (
				new UIVertex() {
					position = new Vector3(width / - 2, height / - 2 + bottom * height, 0),
					uv0 = new Vector2( 0, bottom),
					color = new Color32(255, 255, 255, 255),
					tangent = new Vector4(1, 0, 0, -1),
					normal = new Vector3(0, 0, -1)
				}
			);
			newVerts.Add (
				new UIVertex() {
					position = new Vector3(width / - 2, height / 2 - top * height, 0),
					uv0 = new Vector2( 0, 1 - top),
					color = new Color32(255, 255, 255, 255),
					tangent = new Vector4(1, 0, 0, -1),
					normal = new Vector3(0, 0, -1)
				}
			);
			newVerts.Add (
				new UIVertex() {
					position = new Vector3(width / 2, height / 2 - top * height, 0),
					uv0 = new Vector2(1, 1 - top),
					color = new Color32(255, 255, 255, 255),
					tangent = new Vector4(1, 0, 0, -1),
					normal = new Vector3(0, 0, -1)
				}
			);
			newVerts.Add (
				new UIVertex() {
					position = new Vector3(width / 2, height / - 2 + bottom * height, 0),
					uv0 = new Vector2(1, bottom),
					color = new Color32(255, 255, 255, 255),
					tangent = new Vector4(1, 0, 0, -1),
					normal = new Vector3(0, 0, -1)
				}
			);

			// Must come after the base vertices were copied into newVerts; indices 0 to 5 below
			// refer to those copies, which keep their original UVs.
			vh.Clear ();

			// Starts at 6 to skip the base vertices, whose UVs are already in sprite space.
			// Example: a UV rect starting at x 0.5 with width 0.25 maps fraction 0.094 to 0.5235.
			for (var i = 6; i < newVerts.Count; i++) {
				var vert = newVerts [i];
				vert.uv0 = new Vector2 (uvOffsetX + vert.uv0.x * uvWidth, uvOffsetY + vert.uv0.y * uvHeight);
				newVerts [i] = vert;
			}

			// This takes the base stream as triangles 0-1-2 and 3-4-5, with 0 bottom-left, 1
			// top-left, 2 top-right and 4 bottom-right. On that basis, 1, 2, 11 and 12 make the
			// top strip, 0, 4, 10 and 13 make the bottom strip, and the inner corners with 10 to
			// 13 make the side bands. No triangle spans the inner corners alone, so the centre
			// stays empty.
			vh.AddUIVertexStream(newVerts, new List<int>{
				// Bottom-left's triangles
				11, 1, 2,
				2, 12, 11,

				// middle-left
				0, 10, 13,
				13, 4, 0,

				// top-left
				10, 11, 7,
				7, 6, 10,

				// middle-center
				9, 8, 12,
				12, 13, 9
			});
		}

		/// <summary>
		/// Width and height come from the base quad's corners, so the ring follows the rect's
		/// current size.
		/// </summary>
		private float GetWidth(List<UIVertex> uiVertexStream) {
			return Mathf.Abs (uiVertexStream [0].position.x - uiVertexStream [2].position.x);
		}

		private float GetHeight(List<UIVertex> uiVertexStream) {
			return Mathf.Abs (uiVertexStream [0].position.y - uiVertexStream [1].position.y);
		}

		/// <summary>
		/// The UV offset and size give the sprite's sub-rectangle, such as one inside an atlas,
		/// into which the 0–1 fractions are scaled.
		/// </summary>
		private float GetUVOffsetX(List<UIVertex> uiVertexStream) {
			return uiVertexStream [0].uv0.x;
		}

		private float GetUVOffsetY(List<UIVertex> uiVertexStream) {
			return uiVertexStream [0].uv0.y;
		}

		private float GetUVWidth(List<UIVertex> uiVertexStream) {
			return Mathf.Abs (uiVertexStream [0].uv0.x - uiVertexStream [2].uv0.x);
		}

		private float GetUVHeight(List<UIVertex> uiVertexStream) {
			return Mathf.Abs (uiVertexStream [0].uv0.y - uiVertexStream [1].uv0.y);
		}

	}
}
