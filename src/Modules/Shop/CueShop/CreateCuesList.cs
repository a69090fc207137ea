/*
 * Instantiates a list prefab in Start under a configured parent, or under this GameObject when
 * none is set. The copy is placed at that parent's world position and destroyed along with this
 * component. Instantiated stays null until Start has run.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.CueShop
{
    public class CreateCuesList : StrangeBehaviour
    {
        public GameObject Instantiated
        {
            get { return instantiated; }
        }

        [SerializeField]
        private GameObject spriteShopList;

        [SerializeField]
        private GameObject listParent = null;

        private GameObject instantiated;

        protected override void Start()
        {
            base.Start();

            if (listParent == null)
            {
                listParent = gameObject;
            }

            instantiated = Instantiate(spriteShopList);
            instantiated.transform.SetParent(listParent.transform);
            // SetParent keeps the copy's world position, so its position is then set explicitly to
            // the parent's world position.
            instantiated.transform.position = new Vector3(listParent.transform.position.x, listParent.transform.position.y, listParent.transform.position.z);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (instantiated != null)
                Destroy(instantiated);
        }
    }
}
