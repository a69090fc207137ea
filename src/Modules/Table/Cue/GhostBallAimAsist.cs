/*
 * Draws an aim guide line at the ghost ball, turned perpendicular to the line from the raycast hit
 * point to the ghost ball centre. calculateAimPosition places, rotates and sizes the line from the
 * injected models. hide and show switch every child SpriteRenderer, and isHide makes a call that
 * would not change the state do nothing.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    public class GhostBallAimAsist : StrangeBehaviour, IAimAsist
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

        public void calculateAimPosition(GhostBallView ghostBallView, RaycastHit2D obj)
        {
            // Only x and y follow the ghost ball, and this object keeps its own z.
            transform.position = new Vector3(ghostBallView.transform.position.x, ghostBallView.transform.position.y, transform.position.z);
            var cueRight = new Vector2(TableModel.ActuallCue.transform.right.x, TableModel.ActuallCue.transform.right.y);

            Vector2 fromHitPoint = new Vector2(transform.position.x, transform.position.y) - obj.point;
            float angle = Mathf.Atan2(fromHitPoint.y, fromHitPoint.x);
            float angleBetween = Vector3Helper.SignedAngleBetween(cueRight, fromHitPoint, Vector3.forward);

            // The sign of the angle between the cue direction and the hit-to-centre vector picks
            // which perpendicular side the line points to.
            int offset = angleBetween > 0 ? -90 : 90;

            transform.rotation = Quaternion.Euler(0f, 0f, (angle * Mathf.Rad2Deg) + offset);

            if (angleScale)
            {
                // The factor is 1 when angleBetween is ±90 and falls toward 0 as it nears 0 or
                // 180. At angleBetween 30 it is (90 - |30 - 90|) / 90, a third of maxLineWidth
                // times RulerLenght.
                line.ExtensionWidth = maxLineWidth * CueModel.RulerLenght * (90f - Mathf.Abs(angleBetween + offset)) / 90f;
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
