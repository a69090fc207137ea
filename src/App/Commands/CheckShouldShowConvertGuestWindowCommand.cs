/*
 * Offers the guest-conversion window when the feature is enabled and the app is on one of the four
 * select screens. The after-buy prompt takes priority over the after-games prompt. The after-buy
 * window shows immediately and the after-games window after half a second. In both cases the model
 * is told straight away that the window was shown in that context.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using DG.Tweening;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class CheckShouldShowConvertGuestWindowCommand : Command
    {
        GuestConversionWindowContext conversionContext;

        [Inject]
        public ConvertGuestWindowModel ConvertGuestWindowModel { get; set; }

        [Inject]
        public ShowConvertGuestWindowSignal ShowWindowSignal { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public FeaturesAvailabilityModel FeaturesAvailabilityModel { get; set; }

        public override void Execute()
        {
            if (!FeaturesAvailabilityModel.IsFeatureAvailable(FeatureType.GUEST_CONVERT_PROPOSAL))
            {
                return;
            }
            if (!IsInCorrectState())
            {
                return;
            }

            // At most one prompt is shown per execution, even when both conditions hold.
            if (ConvertGuestWindowModel.ShouldShowAfterBuyPrompt)
            {
                conversionContext = GuestConversionWindowContext.AFTER_BUY;
                ShowWindowSignal.Dispatch();
                ConvertGuestWindowModel.SetShownInContext(true, conversionContext);
            }
            else if(ConvertGuestWindowModel.ShouldShowAfterGamesPrompt)
            {
                conversionContext = GuestConversionWindowContext.AFTER_GAMES;
                // SetShownInContext runs before the delayed dispatch fires, so the model already
                // counts the window as shown during that half second.
                DOVirtual.DelayedCall(0.5f, () => 
                    {
                        ShowWindowSignal.Dispatch();
                    });

                ConvertGuestWindowModel.SetShownInContext(true, conversionContext);
            }

        }

        bool IsInCorrectState()
        {
            AppStates currentState = AppStateModel.FSM.CurrentState;

            return currentState == AppStates.GAME_SELECT ||
                currentState == AppStates.GAME_MODE_SELECT ||
                currentState == AppStates.TABLE_SELECT ||
                currentState == AppStates.CUP_TABLE_SELECT;
        }
    }
}
