/*
 * Data types for cup state: a per-match gameplay snapshot, player profile data, and the bracket
 * itself (players by ID, slots, winners). GameplayInCup passes its balls through the virtual
 * TranslateBallType in its constructor, so a subclass such as SnookerGameplayInCup remaps ball
 * numbers before they are stored. PlayersStatusInCup finds a slot by player ID and round, and uses
 * that lookup to attach the latest snapshot to the slot.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Billiards.Modules.Lobby.Cup.Data;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Data
	{
	public class GameplayPoints {
		public int PlayerId;
		public int Points;
	}

	public class GameplayInCup {
		public int CurrentId;
		public int Round;
		public int[] Balls;
		public int[] PlayerSides;
		public int[] Players;
		public GameplayPoints[] Points;

		/// <summary>
		/// Only Balls goes through TranslateBallType. Because it is a virtual call from the base
		/// constructor, the override runs before any subclass constructor body.
		/// </summary>
		public GameplayInCup(int CurrentId, int Round, int[] Balls, int[] Players, int[] PlayerSides, GameplayPoints[] Points) {
			this.CurrentId = CurrentId;
			this.Round = Round;
			this.Balls = TranslateBallType (Balls);
			this.Players = Players;
			this.PlayerSides = PlayerSides;
			this.Points = Points;
		}

		/// <summary>
		/// Translation for Pool tournament, doesnt do anything
		/// For derived classes should be overwriten
		/// </summary>
		/// <param name="balls"></param>
		/// <returns></returns>
		protected virtual int[] TranslateBallType(int[] balls) {
			// The base version returns the same array unchanged.
			return balls;
		}
	}

	public class PlayerInCup {
		public int UserId;
		public int UserXP;
		public int UserLevel;
		public int UserGamesWon;
		public int UserGamesPlayed;
		public int UserTotalWonCoins;
		public string ImgUrl;
		public string UserName;
		public string Country;
		public bool Connected;
		public NotifiableValue<UnityEngine.Texture> Avatar = new NotifiableValue<UnityEngine.Texture> (null);

	}

	public class PlayersStatusInCup  {
		public Dictionary<int, PlayerInCup> Players = new Dictionary<int, PlayerInCup>();
		public List<SlotInCup> Cups = new List<SlotInCup>();
		public List<WinnersInCup> Winners = new List<WinnersInCup>();

		/// <summary>
		/// Returns the first slot in Cups order whose round matches and whose left or right player
		/// is id, or null if there is none.
		/// </summary>
		public SlotInCup GetSlotWithPlayerID(int id, int round) {
			foreach (var cup in Cups) {
				if(cup.Round == round) {
					if(cup.LeftPlayerId == id || cup.RightPlayerId == id) {
						return cup;
					}
				}
			}
			return null;
		}

		public void SetStatusForSlot(GameplayInCup status) {
			// The slot is looked up by the snapshot's current player. A snapshot with no matching
			// slot is ignored.
			SlotInCup slot = GetSlotWithPlayerID(status.CurrentId, status.Round);
			if(slot == null) return;
			slot.lastStatus = status;
			if(!slot.IsGameStarted) {
				slot.IsGameStarted = true;
			}
		}

		public void CheckAddWinners (WinnersInCup data) {
			// A winner with the same round and winner ID as an existing entry is skipped.
			foreach (var x in Winners) if (data.Round == x.Round && data.Winner == x.Winner) return;
			Winners.Add (data);
		}
	}



		[System.Serializable]
		public class SlotInCup
		{
			public int LeftPlayerId;
			public int RightPlayerId;
			public int Round;
			public int Row;
			public bool IsGameStarted;
			public bool IsGameEnded;
			/// <summary>
			/// NonSerialized keeps the snapshot out of Unity serialization of the slot.
			/// </summary>
			[NonSerialized]
			public GameplayInCup lastStatus;
			int[] balls;
		}

		public class SnookerGameplayInCup : GameplayInCup {
			private const int LAST_COLOURED_BALL = 6;
			public SnookerGameplayInCup(int CurrentId, int Round, int[] Balls, int[] Players, int[] PlayerSides, GameplayPoints[] Points) : base(CurrentId, Round, Balls, Players, PlayerSides, Points) {
			}

			/// <summary>
			/// Changes the passed array in place. Example: [1, 7, 6] becomes [1, 0, 6], because
			/// only values above LAST_COLOURED_BALL are set to 0.
			/// </summary>
			protected override int[] TranslateBallType (int[] balls) {
				// return all colours as red
				for(int i = 0; i < balls.Length; i++) {
					if(balls[i] > LAST_COLOURED_BALL) {
						balls[i] = 0;
					}
				}
				return balls;
			}
		}



		public class WinnersInCup {
			public int Winner;
			public int Round;

			public WinnersInCup(int Winner, int Round) {
				this.Winner = Winner;
				this.Round = Round;
			}
		}
	}
