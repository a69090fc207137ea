/*
 * Activates or deactivates one GameObject, then reports Finished straight away within Perform.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class SetObjectActiveAction : ATutorialAction
    {
        private GameObject targetObject;
        private bool targetStatus;

        public SetObjectActiveAction(GameObject objectToActivate, bool status)
        {
            targetObject = objectToActivate;
            targetStatus = status;
        }

        public override void Perform()
        {
            targetObject.SetActive(targetStatus);
            Finished(this);
        }
    }
}
