/*
 * Draws an aim guide line on the ball struck by the aim raycast, pointing from the contact point
 * through that ball's centre. Each call to calculateAimPosition repositions, rotates and sizes the
 * line. hide and show flip all child SpriteRenderers only when isHide shows the state would
 * change.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    public class HitBallAimAsist : StrangeBehaviour, IAimAsist
    {
        [SerializeField]
        private float maxLineWidth;

        [SerializeField]
        private Scale3Component line;

        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public CueModel CueModel { get; set; }

        private bool isHide;

        [SerializeField]
        private bool angleScale = true;

        public void calculateAimPosition(GhostBallView ballView, RaycastHit2D obj)
        {
            // The line sits on the hit collider's position rather than on the ghost ball, and this
            // object keeps its own z.
            transform.position = new Vector3(obj.collider.transform.position.x, obj.collider.transform.position.y,
                                   transform.position.z);
            
            var cueRight = TableModel.ActuallCue.transform.right;
            Vector2 fromHitPoint = new Vector2(transform.position.x, transform.position.y) - obj.point;

            float angle = Mathf.Atan2(fromHitPoint.y, fromHitPoint.x);

            transform.rotation = Quaternion.Euler(0f, 0f, angle * Mathf.Rad2Deg);

            if (angleScale)
            {
                // Width is full when the hit-to-centre direction lines up with the cue and shrinks
                // linearly with their angle. A 60 degree angle leaves (90 - 60) / 90, a third of
                // maxLineWidth times RulerLenght.
                line.ExtensionWidth = maxLineWidth * CueModel.RulerLenght * (90f - Vector2.Angle(fromHitPoint, cueRight)) / 90f;
            }
            else
            {
                line.ExtensionWidth = maxLineWidth * CueModel.RulerLenght;
            }
        }

        public void hide()
        {
            if(!isHide) setVisibilityOn(false);
        }

        public void show()
        {
            if(isHide) setVisibilityOn(true);
        }

        private void setVisibilityOn(bool visible)
        {
            var renderers = GetComponentsInChildren<SpriteRenderer>();

            foreach (var spriteRenderer in renderers)
            {
                spriteRenderer.enabled = visible;
            }

            isHide = !visible;
        }
    }
}
