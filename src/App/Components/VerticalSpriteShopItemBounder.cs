/*
 * Keeps a bounds box of a serialized size that can follow the object's position.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Components
{
	public class VerticalSpriteShopItemBounder : MonoBehaviour
	{
		[SerializeField]
		private Vector3 size;

		public Bounds bounds;

		public event Action Resized;

		void Awake()
		{
			// The size is fixed here; after a move, UpdateBoundsPosition must be called to
			// recenter the box.
			bounds = new Bounds(transform.position, size);
		}

		public void UpdateBoundsPosition()
		{
			bounds.center = transform.position;
		}
	}
}
