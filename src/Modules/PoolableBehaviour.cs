/*
 * MonoBehaviour with no members of its own.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules
{
	public class PoolableBehaviour : MonoBehaviour
	{
	}
}
