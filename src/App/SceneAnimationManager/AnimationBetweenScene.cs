using UnityEngine;

namespace Assets.Scripts.Billiards.App.SceneAnimationManager
{
	public class AnimationBetweenScene : MonoBehaviour
	{
		// The new scene replaces the others: their root objects go and its own cameras come on
		void Start()
		{
			foreach (var scene in FindObjectsOfType<AnimationBetweenScene>())
			{
				if (scene.transform.root != transform.root)
				{
					Destroy(scene.transform.root.gameObject);
				}
			}
			foreach (var sceneCamera in GetComponentsInChildren<Camera>())
			{
				sceneCamera.enabled = true;
			}
		}

		public void DisableCameras()
		{
			foreach (var sceneCamera in GetComponentsInChildren<Camera>())
			{
				sceneCamera.enabled = false;
			}
		}
	}
}
