/*
 * On initialization, hands the newly spawned object to the serialized GetContent by assigning it
 * to its Content field.
 */
using UnityEngine;

namespace Assets.Scripts.Common.Helpers{
	 class ChangeReferenceAfterCreatePrefab : MonoBehaviour, IInitializer {
            [SerializeField]
		    GetContent Content;

			#region IInitializer implementation
			public int InitializeOrder { get; set; }
			public void Initialize (GameObject spawnedObject)
			{
			   Content.Content = spawnedObject;
			}
			#endregion
		}
	}
