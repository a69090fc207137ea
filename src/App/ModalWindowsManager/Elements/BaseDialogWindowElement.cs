/*
 * Loads a prefab from Resources by the path a subclass gives in PREFAB, instantiates it, and lets
 * the subclass configure the copy in Setup before Create returns it.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager.Elements
{
    public abstract class BaseDialogWindowElement : DialogWindowElement
    {
        protected abstract string PREFAB { get; }

        public virtual GameObject Create()
        {
            var content = Object.Instantiate(Resources.Load(PREFAB)) as GameObject;
            Setup(content);
            return content;
        }

        protected virtual void Setup(GameObject objectToSetup) { }
    }
}
