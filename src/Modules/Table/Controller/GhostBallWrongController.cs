/*
 * Shows a warning sprite each frame when the ruler is on, the ghost ball is visible and touching a
 * ball, and the injected rule object rejects that ball. In every other case the sprite is hidden.
 */
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Controller
{
    public class GhostBallWrongController : StrangeBehaviour
    {
        [SerializeField]
        private GhostBallView ghostBall;

        [SerializeField]
        private SpriteRenderer spriteRenderer;

        [Inject]
        public RullerModel RullerModel { get; set; }

        [Inject]
        public IGhostBallWrong GhostBallWrong { get; set; }

        public void Update()
        {
            // The && chain stops early, so HitBall is read only after HasHitBall is true.
            if (RullerModel.IsEnabled && !ghostBall.IsHidden && ghostBall.HasHitBall && !GhostBallWrong.IsMoveValid(ghostBall.HitBall.Model.Id))
            {
                spriteRenderer.enabled = true;
            }
            else
            {
                spriteRenderer.enabled = false;
            }
        }
    }
}
