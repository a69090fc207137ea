/*
 * Each frame keeps this object 0.1 units below alignTo on y, so the shadow follows it.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    public class ShadowPositioner : MonoBehaviour
    {
        [SerializeField]
        private GameObject alignTo;

        void Update() {
            transform.position = alignTo.transform.position + new Vector3(0,-0.1f,0);
        }
    }
}
