using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	// The UI objects under the pointer, nearest first
	public class RaycastedObjectsModel
	{
		public RaycastedObjectsModel()
		{
			RaycastedObjects = new List<GameObject>();
		}

		public List<GameObject> RaycastedObjects { get; private set; }
	}
}
