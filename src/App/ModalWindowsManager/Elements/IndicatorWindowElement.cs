/*
 * Dialog element that instantiates the modal-window indicator prefab and passes the copy, with the
 * injector given at construction, to GameObjectHelper.InjectAndSpawnSubPrefabs.
 */
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager.Elements
{
    public class IndicatorWindowElement : BaseDialogWindowElement
    {
        private readonly IInjector injector;

        public IndicatorWindowElement(IInjector injector)
        {
            this.injector = injector;
        }

        protected override string PREFAB
        {
            get { return "Prefabs/Windows/IndicatorForModalWindow"; }
        }

        protected override void Setup(GameObject objectToSetup)
        {
            // Runs inside Create right after instantiation, so the object returned to the caller
            // has already been through the helper.
            GameObjectHelper.InjectAndSpawnSubPrefabs(objectToSetup, injector);
        }
    }
}
