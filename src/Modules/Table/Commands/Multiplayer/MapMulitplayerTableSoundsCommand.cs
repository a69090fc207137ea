/*
 * Connects table signals to sound playback. When executed, it subscribes listeners that play the
 * turn chime, the low-time warning, a victory or defeat clip, and the level-up clip through
 * SoundSystem. The listeners stay attached after Execute returns, so the lambdas keep this
 * instance and its LastPlayerTurn field in use for later signals.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.Modules.Table.Services;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.Socket;
using Assets.Scripts.Common.Extensions;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
	public class MapMulitplayerTableSoundsCommand : Command
	{
		/// <summary>
		/// Last turn value seen from StartTurnSignal. Because it starts at 0, a first signal
		/// carrying 0 plays no chime.
		/// </summary>
		int LastPlayerTurn = 0;

		public MapMulitplayerTableSoundsCommand()
		{
		}

		[Inject]
		public SoundSystem SoundSystem {get;set;}

		[Inject]
		public LowTimeSignal LowTimeSignal { get; set; }
		 
		[Inject]
		public StartTurnSignal ChangePlayerTurnSignal { get; set; }

		[Inject]
		public PlayResultsSoundSignal PlayResultsSoundSignal { get; set; }
		
		[Inject]
		public PlayLevelUpSoundSignal PlayLevelUpSoundSignal { get; set; }

		public override void Execute()
		{
			ChangePlayerTurnSignal.AddListener((int data) => {
				// Prevent log turn change play the sound every time
				if (LastPlayerTurn != data)
				{				
					LastPlayerTurn = data;
					SoundSystem.PlaySound("players_turn");
				}
				// This runs on every turn signal, even a repeated one, so any running low-time
				// sound is stopped.
				SoundSystem.StopLowTimeSound();
			});

			LowTimeSignal.AddListener(() => {
				SoundSystem.PlayLowTimeSound();
			});

			PlayResultsSoundSignal.AddListener((bool isWinner) => {
				if (isWinner)
				{
					SoundSystem.PlaySound("victory");
				}
				else
				{
					SoundSystem.PlaySound("defeat");
				}
			});
			
			PlayLevelUpSoundSignal.AddListener(() => {
				SoundSystem.PlaySound("player_level_up");
			});
        }
	}
}
