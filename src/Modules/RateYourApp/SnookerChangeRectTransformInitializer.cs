/*
 * An initializer component holding four serialized edge values, Left, Right, Top and Bottom, plus
 * an InitializeOrder property. Its Initialize method leaves the spawned object unchanged.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.RateYourApp
{
    public class SnookerChangeRectTransformInitializer : StrangeBehaviour, IInitializer
    {
        [SerializeField]
        private float Left;
        [SerializeField]
        private float Right;
        [SerializeField]
        private float Top;
        [SerializeField]
        private float Bottom;
        public int InitializeOrder
        {
            get;
            set;
        }

        public void Initialize(GameObject spawnedObject)
        {
        }
    }
}
