/*
 * Spins the object about its own z axis at rotationSpeed degrees per second while it is active and
 * enabled.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;


namespace Assets.Scripts.Billiards.Modules.Table
{
    public class Rotator : StrangeBehaviour
    {
        public float rotationSpeed;

        public void Update()
        {
            if (isActiveAndEnabled)
                transform.Rotate(rotationSpeed * Vector3.forward * Time.deltaTime);
        }
    }
}
