/*
 * Extends the ranking row with a country flag, a striped background and a place marker for the
 * leading ranks. SetData records the position and sets stripe visibility, then runs the base
 * sequence, which calls the overridden SetBackground. Finally it adds the flag and the marker.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Data;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.Rankings.Models;
using Assets.Scripts.Billiards.Modules.Rankings.Services;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Rankings.View
{
    public class GlobalRankingPositionView : RankingPositionView
    {
        [SerializeField] private FlagImageController flag;
        [SerializeField] private Image               image;
        [SerializeField] private Image               placeMarker;
        [SerializeField] private Sprite[]            placeMarkers;

        private int positionValue;

        public override void SetData(int position, RankingPosition positionData)
        {
            // Must be stored before base.SetData, because the overridden SetBackground reads
            // positionValue.
            positionValue = position;
            // Even positions show the stripe image and odd positions hide it; for example,
            // position 4 enables it and position 5 disables it.
            SetOdd(position % 2 == 0);
            base.SetData(position, positionData);
            SetFlag(positionData.Country);
            SetPlaceMarker(position);
        }

        private void SetPlaceMarker(int position)
        {
            // Converts the 1-based rank to an array index, so position 1 uses placeMarkers[0].
            // Ranks past the array's length, or with a null entry, hide the marker.
            var index = position - 1;
            if (index >= 0 && index < placeMarkers.Length && placeMarkers[index] != null)
            {
                placeMarker.sprite = placeMarkers[index];
                placeMarker.gameObject.SetActive(true);
            }
            else
            {
                placeMarker.gameObject.SetActive(false);
            }
        }

        protected override void SetBackground(int userId, int position)
        {
            // The local player's row is always shown highlighted, whatever its parity.
            if (userId == PlayerGamestateModel.PlayerSocialModel.ID)
            {
                image.sprite = AssetManager.GetByName<Sprite>(highlightedBackgroundSprite);
                image.enabled = true;
            }
            else
            {
                image.sprite = AssetManager.GetByName<Sprite>(regularBackgroundSprite);
                // Re-applies the parity rule, since a reused row may still be enabled from an
                // earlier highlighted use.
                SetOdd(positionValue % 2 == 0);
            }
        }

        private void SetFlag(string country)
        {
            flag.SetFlag(country);
        }

        private void SetOdd(bool odd)
        {
            image.enabled = odd;
        }
    }
}
