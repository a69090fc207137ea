/*
 * Asks the injected rematch service to start a rematch; this command adds no logic of its own.
 */
using Assets.Scripts.Billiards.App.Services.RematchService;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class TryRematchCommand : Command
    {
        [Inject]
        public IRematchService rematchService { get; set; }

        public TryRematchCommand() { }

        public override void Execute()
        {
            rematchService.Rematch();
        }
    }
}
