/*
 * Relays Unity's OnMouseDown on this object's collider to MouseDown subscribers; without
 * subscribers it does nothing.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PocketDeclaration
{
	public class HitAreaController : MonoBehaviour
	{
		public event Action MouseDown;

		public void OnMouseDown() {
			if (MouseDown != null) {
				MouseDown();
			}
		}
	}
}
