/*
 * Sets up a single-player table: the strength meter is turned on, the turn is given to the local
 * player, the injected cue and drag area are stored in the table and drag models, and the player's
 * active cue is looked up in the shop and announced through ChangeMyCueSignal. MoveStart follows
 * after 0.5 s, and input and dragging open after 1 s.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using DG.Tweening;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Singleplayer
{
    public class SingleplayerTableStartCommand : Command
    {
        public SingleplayerTableStartCommand() { }

        [Inject]
        public MoveStartSignal MoveStart { get; set; }
        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }
        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }
        [Inject("Cue")]
        public GameObject PlayerCue { get; set; }
        [Inject]
        public TableModel TableModel { get; set; }
        [Inject]
        public DragModel DragModel { get; set; }
        [Inject("DragArea")]
        public GameObject DragArea { get; set; }
        [Inject]
        public StrengthMetterModel StrengthMetterModel { get; set; }
        [Inject]
        public ShopModel ShopModel { get; set; }
        [Inject]
        public ChangeMyCueSignal ChangeMyCueSignal { get; set; }

        public override void Execute()
        {
            StrengthMetterModel.IsActive.Value = true;
            TableModel.PlayerTurnID.Value = PlayerGamestateModel.PlayerSocialModel.ID;
            TableModel.ActuallCue = PlayerCue;
            // Both the base and the current drag area get the same IDragArea component of the
            // injected object.
            DragModel.BaseDragArea = DragArea.GetComponent<IDragArea>();
            DragModel.DragArea = DragArea.GetComponent<IDragArea>();

            // The shop item is found by the active cue stored in the player's inventory and passed
            // on unchanged.
            ShopCueItemVO cueVo = ShopModel.cueShopItemsModel.Get(PlayerGamestateModel.PlayerInventoryModel.ActiveCue);
            ChangeMyCueSignal.Dispatch(cueVo);

            DOVirtual.DelayedCall(
                0.5f,
                () =>
                {
                    MoveStart.Dispatch();
                });

            // Input and dragging open half a second after MoveStart.
            DOVirtual.DelayedCall(
                1f,
                () =>
                {
                    InputEnabledModel.IsEnabled = true;
                    DragModel.CanDrag.Value = true;
                });

        }
    }
}
