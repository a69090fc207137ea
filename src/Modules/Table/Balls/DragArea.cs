/*
 * Reports whether a point lies inside this object's 2D collider. For a point outside it, the class
 * finds where the segment from that point toward offsetPivot meets this collider. Together they
 * let drag code hold a ball inside the area.
 */
using Assets.Scripts.Billiards.Modules.Table.Incline;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.Assertions;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
	public class DragArea : StrangeBehaviour, IDragArea 
	{
		[SerializeField]
        private GameObject offsetPivot = null;

        public bool IsWithinDropableArea(Vector3 position)
        {
			// Only x and y are tested; z is dropped.
			return GetComponent<Collider2D>().OverlapPoint(new Vector2(position.x, position.y));
		}

        public Vector3 GetMinimumValidPosition(Vector3 currentPos, Vector3 destination)
        {
            Vector3 offsetPosition = new Vector3(offsetPivot.transform.position.x, offsetPivot.transform.position.y, offsetPivot.transform.position.z);

            // The cast runs from the outside destination toward the pivot, and Physics2D returns
            // the hits ordered by distance from the start.
            RaycastHit2D[] hits = Physics2D.LinecastAll(destination,offsetPosition);;

            Vector3 offsetDirection = offsetPosition - destination;

            foreach(RaycastHit2D hit in hits)
            {
                if (hit.transform.gameObject == gameObject)
                {
                    // Nudges the hit point a ten-thousandth of the way toward the pivot so it
                    // lands just inside the edge. The z value is taken from currentPos.
                    return new Vector3(hit.point.x + offsetDirection.x * 0.0001f, hit.point.y + offsetDirection.y * 0.0001f, currentPos.z);
                }
            }

            // If the segment never touches this collider, the position stays where it was.
            return currentPos;
        }
	}
}
