/*
 * Contract with hide and show calls and an aim calculation from a GhostBallView and a
 * RaycastHit2D.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    public interface IAimAsist
    {
        void calculateAimPosition(GhostBallView ballView, RaycastHit2D obj);

        void hide();

        void show();
    }
}
