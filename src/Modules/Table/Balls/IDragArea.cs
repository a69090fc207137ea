/*
 * Contract with a yes/no check for one position and a Vector3 chosen from two positions.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
	public interface IDragArea
	{
		bool IsWithinDropableArea(Vector3 position);

		Vector3 GetMinimumValidPosition(Vector3 currentPos, Vector3 destination);
	}
}
