using UnityEngine;

namespace Assets.Scripts.Billiards.App.SceneAnimationManager
{
	public class AnimationBetweenScene : MonoBehaviour
	{
		public void DisableCameras()
		{
			foreach (var sceneCamera in GetComponentsInChildren<Camera>())
			{
				sceneCamera.enabled = false;
			}
		}
	}
}
