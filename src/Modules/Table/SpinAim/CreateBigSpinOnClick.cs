/*
 * Spawns the serialized prefab under the injected main canvas when createBigSpin is called, and
 * does nothing while input is disabled. The instance and its sub-prefabs are injected before
 * parenting. SetParent with false keeps the prefab's local layout rather than its world position.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.SpinAim
{
    public class CreateBigSpinOnClick : StrangeBehaviour
    {
        [SerializeField]
        private GameObject prefab;

        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }

        [Inject("MainCanvas")]
        public GameObject MainCanvas { get; set; }

        [Inject]
        public strange.extensions.injector.api.IInjector Injector { get; set; }

        public void createBigSpin()
        {
            if (InputEnabledModel.IsEnabled)
            {
                var obj = Instantiate(prefab);
                GameObjectHelper.InjectAndSpawnSubPrefabs(obj, Injector);
                obj.transform.SetParent(MainCanvas.transform, false);
            }
        }
    }
}
