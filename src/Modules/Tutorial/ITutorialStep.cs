/*
 * Contract with Start and Stop calls and a settable Finished callback receiving the step.
 */
using System;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    public interface ITutorialStep
    {
        Action<ITutorialStep> Finished { get; set; }
        void Start();
        void Stop();
    }
}
