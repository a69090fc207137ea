/*
 * Each frame shows or hides every sprite renderer under this object. They are shown only while the
 * ruler is on and the laser sight state equals needsPowerUp, so one instance can serve the plain
 * ruler and another the power-up ruler.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    public class RullerController : StrangeBehaviour
    {
        [SerializeField] private bool needsPowerUp;

        [Inject]
        public PowerUpModel PowersModel { get; set; }

        [Inject]
        public RullerModel RullerModel { get; set; }
        
        public void Update()
        {
            if (RullerModel.IsEnabled && needsPowerUp == PowersModel.LaserSightActive)
            {
                setVisibilityOn(true);
            }
            else
            {
                setVisibilityOn(false);
            }
        }

        private void setVisibilityOn(bool value)
        {
            var renderers = GetComponentsInChildren<SpriteRenderer>();

            foreach (var spriteRenderer in renderers)
            {
                spriteRenderer.enabled = value;
            }
        }
    }
}
