/*
 * Sets the turn timer on both the player's and the opponent's avatar model to 0. The named
 * injections select which PlayerInformationModel instance is which.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
	public class MultiplayerAfterShootCommand : Command
	{
		public MultiplayerAfterShootCommand()
		{
		}

		[Inject("PlayerAvatarModel")]
		public PlayerInformationModel PlayerAvatarModel { get; set; }

		[Inject("OpponentAvatarModel")]
		public PlayerInformationModel OpponentAvatarModel { get; set; }

		public override void Execute()
		{
			PlayerAvatarModel.TurnTimeLeft.Value = 0;
			OpponentAvatarModel.TurnTimeLeft.Value = 0;
		}
	}
}
