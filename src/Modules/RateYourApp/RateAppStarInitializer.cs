/*
 * Copies a rating set in the inspector onto the RateAppStar of a spawned object. If the object has
 * no RateAppStar, GetComponent returns null and the assignment throws.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.RateYourApp
{
    public class RateAppStarInitializer : StrangeBehaviour, IInitializer
    {
        [SerializeField]
        private int rateValue;
        public int InitializeOrder { get; set; }
        
        public void Initialize(GameObject spawnedObject)
        {
            var star = spawnedObject.GetComponent<RateAppStar>();
            star.rateValue = rateValue;
        }
    }
}
