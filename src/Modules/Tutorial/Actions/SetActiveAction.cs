/*
 * Sets every given notifiable bool to one target value, in order, then reports Finished in the
 * same call. With no values passed, it just finishes.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class SetActiveAction : ATutorialAction
    {
        private NotifiableValue<bool>[] valuesToSet;
        private bool value;

        public SetActiveAction(bool targetValue, params NotifiableValue<bool>[] objectsToSet)
        {
            valuesToSet = objectsToSet;
            value = targetValue;
        }

        public override void Perform()
        {
            for (int i = 0; i < valuesToSet.Length; i++)
            {
                valuesToSet[i].Value = value;
            }
            
            Finished(this);
        }
    }
}
