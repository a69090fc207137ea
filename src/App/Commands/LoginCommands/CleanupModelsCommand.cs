/*
 * Resets the injected friends model and then the gamestate model by calling CleanUpModel on each.
 */
namespace Assets.Scripts.Billiards.App.Commands.LoginCommands
{
    using Assets.Scripts.Billiards.App.Models.PlayerModels;

    using strange.extensions.command.impl;

    internal class CleanupModelsCommand : Command
    {
        [Inject]
        public PlayerFriendsModel PlayerFriendsModel { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        public override void Execute()
        {
            this.PlayerFriendsModel.CleanUpModel();
            this.PlayerGamestateModel.CleanUpModel();
        }
    }
}
