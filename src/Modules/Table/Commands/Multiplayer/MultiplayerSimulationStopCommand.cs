/*
 * Sets the table state to Move, then dispatches MoveStartSignal 0.2 seconds later through a
 * DOTween delayed call, so the state is already Move when listeners run.
 */
using strange.extensions.command.impl;
using DG.Tweening;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.Modules.Table.Model;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
	public class MultiplayerSimulationStopCommand : Command
	{
		public MultiplayerSimulationStopCommand()
		{
		}

		[Inject]
		public StateInTable StateInTable { get; set; }

		[Inject]
		public MoveStartSignal MoveStart { get; set; }

		public override void Execute()
		{
			StateInTable.TableState = TableStates.Move;
			DOVirtual.DelayedCall(0.2f, () => MoveStart.Dispatch());
		}
	}
}
