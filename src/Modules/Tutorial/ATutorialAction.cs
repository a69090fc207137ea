/*
 * Base for tutorial steps: Perform starts a step, which reports back through Finished or Failed.
 */
using System;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    public abstract class ATutorialAction : ITutorialAction
    {
        public virtual Action<ITutorialAction> Failed { get; set; }
        public virtual Action<ITutorialAction> Finished { get; set; }
        public abstract void Perform();
    }
}
