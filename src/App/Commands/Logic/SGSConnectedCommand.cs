/*
 * When the gamestate service connects, this starts the player session and loads the player's data;
 * table and cup connections need nothing beyond the status update done by the base class.
 */
using Assets.Scripts.Billiards.App.Analytics.Signals;
using Assets.Scripts.Billiards.App.Services.Player;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands.Logic
{
    public class SGSConnectedCommand : SGSAbstractCommand
    {
        [Inject]
        public IPlayerService PlayerService { get; set; }
        [Inject]
        public StartSessionSignal StartSessionSignal { get; set; }

        protected override void OnGamestateConnectorAction()
        {
            // The session starts first, then the config, gamestate, games info and daily bonus
            // loads are requested, and the session signal is dispatched last.
            PlayerService.StartSession();
            PlayerService.LoadConfig();
            PlayerService.LoadGamestate();
            PlayerService.LoadGamesInfo();
            PlayerService.LoadDailyBonus();
            StartSessionSignal.Dispatch();
        }

        protected override void OnTableConnectorAction()
        {
        }

        protected override void OnCupConnectorAction()
        {
            // nothing to do here
        }
    }
}
