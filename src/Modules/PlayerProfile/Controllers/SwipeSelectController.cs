/*
 * Drives a horizontal carousel of five images that the user drags to change the selection. Pointer
 * down records the start point, and dragging moves the content sideways by at most one item
 * spacing. On pointer up, a drag past changeSensitivity shifts the content back by one spacing,
 * changes the offset by one, refills the images around it and reports the wrapped index through
 * LeftSwipe or RightSwipe. Every frame, Update eases the content back to zero, scales each image
 * by its distance from the centre and refreshes the clip rectangle on the shared material.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using System;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{
	public class SwipeSelectController : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
	{
		[SerializeField]
		private float distanceBetweenItems = 440;
		[SerializeField]
		private float changeSensitivity = 50;
		[SerializeField]
		private float snapSpeed = 2000f;
		[SerializeField]
		private float maxCenterScale = 1.3f;
		[SerializeField]
		private float scaleVariation = 0.5f;
		[SerializeField]
		private Sprite[] sprites;
		[SerializeField]
		private Image[] images;
		[SerializeField]
		private Material imagesMaterial;
		[SerializeField]
		private GameObject content;

		private Material material;
		private RectTransform rectTransform;
		private Vector3[] corners;
		private Vector2 downPosition;
		private bool isBeingDragged;
		private float currentSpeed;
		private int imageOffset;

		public event Action<int> LeftSwipe;
		public event Action<int> RightSwipe;

		public void Start()
		{
			rectTransform = GetComponent<RectTransform>();
			corners = new Vector3[4];
			// The images share this copy rather than imagesMaterial itself, so the per-frame
			// SetVector calls land on the copy, which OnDestroy destroys.
			material = new Material(imagesMaterial);
			FillImages(imageOffset);
			content.transform.localPosition = new Vector3(0, 0, 0);
			SetMaterial();
			SetShaderConstants();
		}

		public void SetValue(int value)
		{
			// Changes the selection without moving the content and without raising LeftSwipe or
			// RightSwipe.
			imageOffset = value;
			FillImages(imageOffset);
		}

		public void Update()
		{
			SetShaderConstants();
			if (!isBeingDragged)
			{
				// Once released, SmoothDamp pulls the content towards x = 0 over about half a
				// second and stops adjusting within one unit of the centre.
				if (Mathf.Abs(content.transform.localPosition.x) > 1)
				{
					content.transform.localPosition = new Vector3(Mathf.SmoothDamp(content.transform.localPosition.x, 0, ref currentSpeed, 0.5f), 0, 0);
				}
			}

			foreach (var i in images)
			{
				// Scale shrinks linearly with distance. With the defaults, an image at the centre
				// gets 1.3, and one 8 units away gets 1.3 - 0.5 = 0.8.
				float distanceToCenter = Vector3.Distance(i.transform.position, transform.position) / transform.localScale.x;
				i.transform.localScale = new Vector3(maxCenterScale, maxCenterScale, maxCenterScale) - new Vector3(scaleVariation, scaleVariation, scaleVariation) * (distanceToCenter / 8);
			}
		}

		private void SetShaderConstants()
		{
			// GetWorldCorners fills the corners in the order bottom-left, top-left, top-right,
			// bottom-right, so indices 0 and 2 are the opposite corners of the rect.
			rectTransform.GetWorldCorners(corners);
			foreach (var i in images)
			{
				i.material.SetVector("_ClipRectLeftTop", new Vector2(corners[0].x, corners[0].y));
				i.material.SetVector("_ClipRectRightBottom", new Vector2(corners[2].x, corners[2].y));
			}
		}

		private void SetMaterial()
		{
			foreach (var i in images)
			{
				i.material = material;
			}
		}

		private void FillImages(int offset)
		{
			// Fills image slots 0 to 4 with offsets -2 to +2, wrapping negative indices into
			// range. For example, with offset 0 and 3 sprites, the slots get sprites 1, 2, 0, 1, 2
			// at x = -880, -440, 0, 440 and 880.
			for (int i = -2; i <= 2; i++)
			{
				int spriteIndexToLoad = offset + i;
				while (spriteIndexToLoad < 0)
				{
					spriteIndexToLoad += sprites.Length;
				}
				images[i + 2].transform.localPosition = new Vector3((float)distanceBetweenItems * i, 0, 0);
				images[i + 2].sprite = sprites[spriteIndexToLoad % sprites.Length];
				images[i + 2].SetNativeSize();
			}
		}

		/// <summary>
		/// Wraps the unbounded offset into the range 0 to sprites.Length - 1. For example, offset
		/// -4 with 3 sprites becomes -1, then 2.
		/// </summary>
		public int getSelectedIndex()
		{
			int index = imageOffset;
			while(index < 0)
			{
				index += sprites.Length;
			}
			return index % sprites.Length;
		}

		public void OnDestroy()
		{
			Destroy(material);
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			downPosition = eventData.position;
			isBeingDragged = true;
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			isBeingDragged = false;
			OnDrag(eventData);
			// A positive x means a drag to the right, which steps the offset down and fires
			// LeftSwipe. For example, a release at x = 120 jumps to 120 - 440 = -320, and the
			// snapSpeed start velocity carries it back towards 0.
			if (content.transform.localPosition.x > changeSensitivity)
			{
				content.transform.localPosition -= new Vector3((float)distanceBetweenItems, 0, 0);
				currentSpeed = snapSpeed;
				imageOffset--;
				FillImages(imageOffset);
				if (LeftSwipe != null) LeftSwipe(getSelectedIndex());
			}
			else if(content.transform.localPosition.x < -changeSensitivity)
			{
				content.transform.localPosition +=  new Vector3((float)distanceBetweenItems, 0, 0);
				currentSpeed = -snapSpeed;
				imageOffset++;
				FillImages(imageOffset);
				if (RightSwipe != null) RightSwipe(getSelectedIndex());
			}
		}

		public void OnDrag(PointerEventData eventData)
		{
			if(isBeingDragged)
			{
				float distance = eventData.position.x - downPosition.x;
				// The drag distance is measured from the pointer-down point and clamped to plus or
				// minus one item spacing, so one gesture can advance the selection by at most one
				// step.
				content.transform.localPosition = new Vector3(Mathf.Clamp(distance, (float) -distanceBetweenItems, (float) distanceBetweenItems), 0, 0);
			}
		}
	}
}
