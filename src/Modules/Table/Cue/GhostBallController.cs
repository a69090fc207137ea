/*
 * Each frame, shows the ghost ball sprite only when the ruler is on, the ghost ball has a ball or
 * band hit, the laser sight state matches needsPowerUp, and any ball hit is one the wrong-move
 * model accepts as valid; otherwise the sprite is hidden.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    public class GhostBallController : StrangeBehaviour
    {
        [SerializeField] private GhostBallView ghostBall;
        [SerializeField] private SpriteRenderer spriteRenderer;
        [SerializeField] private bool needsPowerUp;

        [Inject]
        public RullerModel RullerModel { get; set; }

        [Inject]
        public PowerUpModel PowersModel { get; set; }

        [Inject]
        public IGhostBallWrong GhostBallWrongModel { get; set; }
        
        public void Update()
        {
            if (RullerModel.IsEnabled && !ghostBall.IsHidden && needsPowerUp == PowersModel.LaserSightActive)
            {
                // A band hit always shows the sprite, while a ball hit shows it only if that move
                // is valid.
                if (!ghostBall.HasHitBall || (ghostBall.HasHitBall && GhostBallWrongModel.IsMoveValid(ghostBall.HitBall.Model.Id)))
                {
                    spriteRenderer.enabled = true;
                    return;
                }
            }

            spriteRenderer.enabled = false;
        }
    }
}
