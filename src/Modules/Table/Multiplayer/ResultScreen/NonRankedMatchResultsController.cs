/*
 * Shows or hides its game object once, at Start, depending on whether the current table is ranked.
 * Two inspector flags decide visibility for each case; the defaults show the object only in ranked
 * games.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
    public class NonRankedMatchResultsController : StrangeBehaviour
    {
        public bool visibleInRankedMatch = true;

        public bool visibleInNonRankedMatch = false;

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        protected override void Start()
        {
            base.Start();

            gameObject.SetActive(ShouldBeVisible());
        }

        private bool ShouldBeVisible()
        {
            // Example: in a non-ranked game with visibleInNonRankedMatch false the result is
            // false, and the object is deactivated.
            return (TableConnectionModel.IsRankedGame && visibleInRankedMatch) ||
                   (!TableConnectionModel.IsRankedGame && visibleInNonRankedMatch);
        }
    }
}
