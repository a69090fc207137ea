/*
 * Tutorial step that runs its actions in order. Each action is performed in turn; its Finished
 * event moves on to the next action, and its Failed event restarts the whole sequence from the
 * first. When no actions remain, the step raises Finished. Failures are counted across restarts,
 * and the failing signal is dispatched when the count reaches the shared static maximum.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    public class SequenceTutorialStep : ITutorialStep
    {
        private ITutorialAction[] initialStepActions;

        private Stack<ITutorialAction> RemainingStepActions;
        private ITutorialAction CurrentStepAction;
        private int failedAttempts = 0;

        [Inject]
        public TutorialFailingSignal TutorialFailingSignal { get; set; }

        public Action<ITutorialStep> Finished { get; set; }

        public static int MaximumFailedAttemtps { get; set; }

        public SequenceTutorialStep(params ITutorialAction[] stepActions)
        {
            this.initialStepActions = stepActions;
            // The array is reversed in place so that the stack built in Start pops the actions in
            // constructor order; for example, (a, b, c) becomes (c, b, a), is pushed in that
            // order, and a is popped first.
            Array.Reverse(this.initialStepActions);
        }

        public void Reset()
        {
            Stop();
            Start();
        }

        public void Start()
        {
            // A fresh stack on each start means a restart always begins again from the first
            // action.
            RemainingStepActions = new Stack<ITutorialAction>(initialStepActions);

            CurrentStepAction = GetNextStepAction();

            if (CurrentStepAction != null)
            {
                RegisterActionListeners();
                CurrentStepAction.Perform();
            }
        }

        private void OnFinished(ITutorialAction tutorialAction)
        {
            // Listeners are removed before moving on, so later events from the finished action no
            // longer reach this step.
            UnregisterActionListeners();

            CurrentStepAction = GetNextStepAction();

            if (CurrentStepAction != null)
            {
                RegisterActionListeners();
                CurrentStepAction.Perform();
            }
            else  
            {
                if (Finished != null)
                {
                    Finished(this);
                }
            }
        }

        private void OnFailed(ITutorialAction tutorialAction)
        {
            UnregisterActionListeners();
            Reset();
            // Reset does not clear the counter, so failures add up across restarts; the signal
            // fires when the count equals the maximum, for example on the third failure when the
            // maximum is 3.
            failedAttempts++;
            if (failedAttempts == MaximumFailedAttemtps) 
            {
                TutorialFailingSignal.Dispatch();
            }
        }

        private ITutorialAction GetNextStepAction()
        {
            // Null marks the end of the sequence for both Start and OnFinished.
            return RemainingStepActions.Count > 0 ?  RemainingStepActions.Pop() : null; 
        }

        public void Stop()
        {
            if (CurrentStepAction != null) {
                UnregisterActionListeners();
            }
        }

        private void UnregisterActionListeners()
        {
            CurrentStepAction.Finished -= OnFinished;
            CurrentStepAction.Failed -= OnFailed;
        }

        private void RegisterActionListeners()
        {
            CurrentStepAction.Finished += OnFinished;
            CurrentStepAction.Failed += OnFailed;
        }
    }
}
