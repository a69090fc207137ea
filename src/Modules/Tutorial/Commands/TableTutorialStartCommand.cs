/*
 * Prepares the table when the tutorial starts. It gives the turn to the local player and binds the
 * injected cue and drag-area objects into the table and drag models. It equips the player's active
 * cue from the shop catalogue and marks the tutorial ready. The move start is delayed by half a
 * second and input is enabled only after one second.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using DG.Tweening;
using strange.extensions.command.impl;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Commands
{
    public class TableTutorialStartCommand : Command
    {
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
        public ShopModel ShopModel { get; set; }

        [Inject]
        public ChangeMyCueSignal ChangeMyCueSignal { get; set; }

        [Inject]
        public AppTutorialModel AppTutorialModel { get; set; }

        public override void Execute()
        {
            TableModel.PlayerTurnID.Value = PlayerGamestateModel.PlayerSocialModel.ID;

            TableModel.ActuallCue = PlayerCue;

            var dragModel = DragModel;
            // The same drag-area component is set as both the base and the current drag area, so
            // the tutorial begins with the default area.
            var dragArea = DragArea.GetComponent<IDragArea>();
            DragModel.BaseDragArea = dragArea;
            dragModel.DragArea = dragArea;

            Debug.Log(DragModel.DragArea);

            // The shop entry for the cue id held in inventory is dispatched, so the table shows
            // the player's own cue.
            var currentCueVO = ShopModel.cueShopItemsModel.Get(PlayerGamestateModel.PlayerInventoryModel.ActiveCue);
            ChangeMyCueSignal.Dispatch(currentCueVO);

            AppTutorialModel.TutorialReady = true;

            // The move starts at 0.5 s and input opens at 1 s, so taps cannot reach the table
            // before the move has begun.
            DOVirtual.DelayedCall(0.5f, () => MoveStart.Dispatch());
            DOVirtual.DelayedCall(1f, () => InputEnabledModel.IsEnabled = true);
        }
    }
}
