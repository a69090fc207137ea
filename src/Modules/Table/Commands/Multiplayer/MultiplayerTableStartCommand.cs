/*
 * Sets up a multiplayer table at game start. It fires the BEGIN_PLAY transition, requests the
 * opponent's profile, stores the cue object, fills the player and opponent avatar models, picks
 * the cue-ball drag areas for the game type, and finally dispatches the active cue. Player fields
 * come from PlayerGamestateModel, while opponent fields come from TableConnectionModel, so the two
 * sides are filled from different sources. The cue dispatch must stay last because its listeners
 * read the values set before it.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.SignalsData;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.Socket;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using Assets.Scripts.Billiards.App.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
	public class MultiplayerTableStartCommand : Command
	{
		public MultiplayerTableStartCommand()
		{
		}

		[Inject("Cue")]
		public GameObject PlayerCue
		{
			get;
			set;
		}

		[Inject]
		public TableModel TableModel { get; set; }

		[Inject("PlayerAvatarModel")]
		public PlayerInformationModel PlayerAvatarModel { get; set; }

		[Inject("OpponentAvatarModel")]
		public PlayerInformationModel OpponentAvatarModel { get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		[Inject]
		public DragModel DragModel { get; set; }

		[Inject("DragBaseArea")]
		public GameObject BaseDragArea { get; set; }

		[Inject("DragArea")]
		public GameObject DragArea { get; set; }

		[Inject]
		public Assets.Scripts.Billiards.App.Models.TableConnectionModel TableConnectionModel { get; set; }

		[Inject]
		public Assets.Scripts.Billiards.App.Models.AppStateModel AppStateModel { get; set; }

		[Inject]
		public Assets.Scripts.Billiards.App.Models.ConfigModel ConfigModel { get; set; }

		[Inject]
		public Assets.Scripts.Billiards.Modules.Table.Signals.ChangeMyCueSignal ChangeMyCueSignal { get; set; }

		[Inject]
		public Assets.Scripts.Billiards.Modules.Shop.Models.ShopModel ShopModel { get; set; }

		[Inject]
		public Assets.Scripts.Billiards.App.Services.Player.IPlayerService PlayerService { get; set; }

		public override void Execute()
		{
			AppStateModel.FSM.ChangeState(App.Models.AppTransitions.BEGIN_PLAY);
			// Asks the player service for the opponent's profile by ID. The opponent avatar fields
			// below are still filled directly from the connection data.
			PlayerService.LoadPlayerProfile(TableConnectionModel.OpponentUserID);

			// TableModel keeps the injected Cue object as the cue in use at this table.
			TableModel.ActuallCue = PlayerCue;

			PlayerAvatarModel.UserID.Value = PlayerGamestateModel.PlayerSocialModel.ID;
			OpponentAvatarModel.UserID.Value = TableConnectionModel.OpponentUserID;
			PlayerAvatarModel.Avatar.Value = PlayerGamestateModel.PlayerSocialModel.AvatarTexture;
			OpponentAvatarModel.Avatar.Value = TableConnectionModel.OpponentAvatarTexture;
			PlayerAvatarModel.Nickname.Value = PlayerGamestateModel.PlayerSocialModel.Nickname;
			OpponentAvatarModel.Nickname.Value = TableConnectionModel.OpponentNick;
			PlayerAvatarModel.Level.Value = PlayerGamestateModel.GameStatisticsModel[AppStateModel.CurrentGame.Value].Level;
			// The opponent's level is computed from raw XP against the XP table for the current
			// game. The player's level, by contrast, is read already computed from the game
			// statistics.
			OpponentAvatarModel.Level.Value = LevelHelper.CalculateLevel(TableConnectionModel.OpponentXp, ConfigModel.TableXPRequired[AppStateModel.CurrentGame.Value]);
			PlayerAvatarModel.Xp.Value = PlayerGamestateModel.GameStatisticsModel[AppStateModel.CurrentGame.Value].Xp;
			OpponentAvatarModel.Xp.Value = TableConnectionModel.OpponentXp;
			PlayerAvatarModel.Country.Value = PlayerGamestateModel.PlayerSocialModel.Country;
			OpponentAvatarModel.Country.Value = TableConnectionModel.OpponentCountry;

			// Snooker and UK eight-ball use the base area for both the base and the current drag
			// bounds. Every other game type gets a separate current drag area.
			if (AppStateModel.CurrentGame == GameTypes.Snooker || AppStateModel.CurrentGame == GameTypes.Billiard8UK)
			{
				DragModel.BaseDragArea = DragModel.DragArea = BaseDragArea.GetComponent<IDragArea>();
			}
			else
			{
				DragModel.BaseDragArea = BaseDragArea.GetComponent<IDragArea>();
				DragModel.DragArea = DragArea.GetComponent<IDragArea>();
			}

			// We need to dispatch ChangeMyCueSignal after all of the values are been set as it depends on the other values!!
			// Otherwise cue assets may be loaded with a null value card search string.
			var cueShopItemVO = ShopModel.cueShopItemsModel.Get(PlayerGamestateModel.PlayerInventoryModel.ActiveCue);
			ChangeMyCueSignal.Dispatch(cueShopItemVO);
		}
	}
}
