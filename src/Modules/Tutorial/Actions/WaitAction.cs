/*
 * Reports Finished after the given delay in seconds, using a DOTween delayed call, so the sequence
 * pauses that long.
 */
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class WaitAction : ATutorialAction
    {
        private float delay;

        public WaitAction(float delay)
        {
            this.delay = delay;
        }

        public override void Perform()
        {
            DOVirtual.DelayedCall(delay, AfterWait);
        }

        private void AfterWait()
        {
            Finished(this);
        }
    }
}
