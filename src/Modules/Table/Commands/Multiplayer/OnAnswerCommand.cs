/*
 * Forwards an answer to TableService.SendAnswer. It casts the injected GameLogicAnswers group to
 * its integer value and passes the injected integer answer alongside it.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.Socket;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Services;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
	public class OnAnswerCommand : Command
	{
		public OnAnswerCommand()
		{
		}

		[Inject]
		public GameLogicAnswers Group { get; set; }

		[Inject]
		public int Answer { get; set; }

		[Inject]
		public TableService TableService { get; set; }

		public override void Execute()
		{
			TableService.SendAnswer((int)Group, Answer);
		}
	}
}
