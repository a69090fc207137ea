/*
 * Angle from one vector to another, negative when their cross product points away from normal.
 */
using UnityEngine;

namespace Assets.Scripts.Common.Helpers
{
	public static class Vector3Helper
	{
		public static float SignedAngleBetween(Vector3 from, Vector3 to, Vector3 normal)
		{
			float angle = Vector3.Angle(from, to);
			return Vector3.Dot(normal, Vector3.Cross(from, to)) < 0f ? -angle : angle;
		}
	}
}
