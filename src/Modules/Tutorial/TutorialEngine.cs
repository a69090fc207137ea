/*
 * Runs the tutorial as an ordered list of steps, which must be assigned before Setup. Setup picks
 * a starting step, publishes its index to the table tutorial model and the started signal, and
 * starts it. When the running step raises Finished, the engine detaches and stops it. It then
 * either dispatches step-ended and starts the next step, or, after the last step, dispatches
 * tutorial-ended. Each step start sends a progress analytics event with a one-based step number.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Common.Helpers;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    public class TutorialEngine : StrangeBehaviour
    {
        public List<ITutorialStep> TutorialSteps { get; set; }

        public ITutorialStep CurrentStep { get; private set; }

        [Inject]
        public TutorialStartedSignal TutorialStartedSignal { get; set; }

        [Inject]
        public TutorialStepEndedSignal TutorialStepEndedSignal { get; set; }

        [Inject]
        public TutorialEndedSignal TutorialEndedSignal { get; set; }

        [Inject]
        public ITableTutorialModel TableTutorialModel { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public AnalyticsService AnalyticsService { get; set; } 

        [Inject]
        public ICoroutineRunner RoutineRunner { get; set; }

        public int CurrentStepIndex 
        {
            get
            {
                // The index is found with IndexOf on each read, so it is -1 before any step is
                // chosen, and if a step appears twice it is the first position.
                return CurrentStep != null ? TutorialSteps.IndexOf(CurrentStep) : -1;
            }
        }

        public void Setup(int stepNumber)
        {
            // A step number of zero, a negative number or one past the end all start at step 0;
            // for example, with three steps, Setup(5) starts step 0 and Setup(2) starts step 2.
            if (stepNumber > 0 && stepNumber < this.TutorialSteps.Count) {
                this.CurrentStep = this.TutorialSteps [stepNumber];
            } else {
                this.CurrentStep = this.TutorialSteps [0];
            }
            this.TableTutorialModel.TutorialStep.Value = CurrentStepIndex; 
            if (this.TutorialStartedSignal != null) {
                this.TutorialStartedSignal.Dispatch (CurrentStepIndex);
            }
            StartCurrentStep();
        }  
        
        private void onFinished(ITutorialStep step)
        {
            StopCurrentStep();

            if (HasNextStep())
            {
                ProceedToNextStep();
            }
            else
            {
                this.TutorialEndedSignal.Dispatch();
            }
        }

        private void ProceedToNextStep()
        {
            // Step-ended carries the index of the step that just finished, because it is
            // dispatched before CurrentStep moves on; the last step is followed only by
            // tutorial-ended.
            this.TutorialStepEndedSignal.Dispatch(CurrentStepIndex);
            ITutorialStep nextStep = GetNextStep();
            CurrentStep = nextStep;
            this.TableTutorialModel.TutorialStep.Value = CurrentStepIndex;
            StartCurrentStep();
        }

        private void StartCurrentStep()
        {
            SendAnalyticsTutorialProgressEvent();
            CurrentStep.Start();
            // The handler is attached after Start returns, so a step is expected to raise Finished
            // only later, not from inside Start.
            CurrentStep.Finished += onFinished;
        }
       
        private void StopCurrentStep()
        {
            CurrentStep.Finished -= onFinished;
            CurrentStep.Stop();
        }

        private bool HasNextStep()
        {
            // Example: with four steps, index 2 gives 4 > 3, so there is a next step, while index
            // 3 gives 4 > 4, so there is none.
            return this.TutorialSteps.Count > CurrentStepIndex + 1;
        }

        private ITutorialStep GetNextStep()
        {
            return HasNextStep() ? TutorialSteps[CurrentStepIndex + 1] : null;
        }

        private void SendAnalyticsTutorialProgressEvent()
        {
            // The analytics step number is the index plus one, so the first step reports 1, while
            // the ended command reports 0.
            var eventJson = AnalyticsEvents.PrepareTutorialStatusEvent(TutorialStatus.Progress, CurrentStepIndex + 1, TutorialStartType.First_Session);
            AnalyticsService.SendEvent(eventJson);
        }
    }
}
