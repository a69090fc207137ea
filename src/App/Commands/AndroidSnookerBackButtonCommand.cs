/*
 * Variant of the back-button command that also offers to quit from GAME_MODE_SELECT, on top of
 * GAME_SELECT and LOGIN.
 */
using Assets.Scripts.Billiards.App.Commands;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class AndroidSnookerBackButtonCommand : AndroidBackButtonCommand
    {
        protected override bool IsInQuittingState()
        {
            return base.IsInQuittingState() || AppStateModel.FSM.CurrentState == AppStates.GAME_MODE_SELECT;
        }
    }
}
