/*
 * Sets the assigned camera's aspect ratio once in Awake. The default 1.5 is a 3:2 ratio.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table
{
	public class CameraAspectRatioSetter : MonoBehaviour
	{
		[SerializeField]
		private Camera myCamera;
		public float desiredAspect = 1.5f;

	    // Use this for initialization
	    public void Awake ()
		{
			myCamera.aspect = desiredAspect;
	    }
	}
}
