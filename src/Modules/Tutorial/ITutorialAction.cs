/*
 * Contract with a Perform call and settable Failed and Finished callbacks that each receive the
 * action.
 */
using System;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    public interface ITutorialAction
    {
        Action<ITutorialAction> Failed { get; set; }
        Action<ITutorialAction> Finished { get; set; }
        void Perform();
    }
}
