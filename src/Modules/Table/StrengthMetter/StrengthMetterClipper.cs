/*
 * Each frame, converts the vertical offset between a clip base and the main camera into canvas
 * units and passes it, together with a flip flag, to the image's material.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.StrengthMetter
{
	public class StrengthMetterClipper : StrangeBehaviour, IPoolableBehaviour
	{
		[SerializeField] private Image Renderer;
		[SerializeField] private RectTransform clipBase;
		[SerializeField] private bool Flip;

		private Camera Camera;
		private RectTransform canvasRectTransform;

		[Inject ("Main Camera")]
		public GameObject CameraObject{ get; set; }

		public void Update()
		{
			// Camera stays null until StartAfterPool, so nothing is sent before then.
			if (Camera != null)
			{
				// Dividing by orthographic size gives a -1..1 fraction of the view, which is then
				// scaled by half the canvas height.
				var clipPosition = (clipBase.position.y - Camera.transform.position.y) / Camera.orthographicSize * (canvasRectTransform.rect.height / 2);
				Renderer.material.SetFloat("_clipPosition", clipPosition);
				Renderer.material.SetFloat("_Flip", Flip ? 1 : 0);
			}
		}

		public void StartAfterPool()
		{
			canvasRectTransform = GetComponentInParent<Canvas>().GetComponent<RectTransform>();
			Camera = CameraObject.GetComponent<Camera>();
		}

		public void OnReturnToPool()
		{
		}
	}
}
