/*
 * Tints every cloth sprite with a tutorial colour while the app is in the tutorial state. Restores
 * the sampled original colour when the object goes back to the pool.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Table
{
    public class TableClothColorizer : StrangeBehaviour, IPoolableBehaviour
    {
        private Color BaseColor;

        [SerializeField]
        private Color TutorialColor;

        [SerializeField]
        private List<SpriteRenderer> renderers;

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        public void OnReturnToPool()
        {
            ColorizeCloth(BaseColor);
        }

        public void StartAfterPool()
        {
            // The base colour is read from the first renderer each time the object leaves the
            // pool, before any tint is applied, so the list needs at least one renderer.
            BaseColor = renderers[0].color;
            if (AppStateModel.FSM.CurrentState == AppStates.TUTORIAL)
                ColorizeCloth(TutorialColor);
        }

        private void ColorizeCloth(Color color)
        {
            foreach (var spriteRenderer in renderers)
                spriteRenderer.color = color;
        }
    }
}
