/*
 * Holds a GameObject reference for other code to look up.
 */
using UnityEngine;

namespace Assets.Scripts.Common.Helpers
{
	public class GetContent : MonoBehaviour
	{
		public GameObject Content;
	}
}
