/*
 * Picks the vocabulary keys for the two result rows once, at Start. Snooker gets the points and
 * maximum-break keys; any other game, including no current game, gets the generic description
 * keys.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;

public class ResultScreenTranslator : StrangeBehaviour
{
    public VocabularyTextSetter PocketedBallsText;
    public VocabularyTextSetter LongestRunText;

    [Inject]
    public AppStateModel AppStateModel { get; set; }

    protected override void Start()
    {
        base.Start();

        // The null check keeps the comparison from running when no game is set, and that case
        // falls through to the else branch.
        if (this.AppStateModel.CurrentGame != null &&
            this.AppStateModel.CurrentGame == GameTypes.Snooker)
        {
            this.PocketedBallsText.IDS = "IDS_RESULT_POINTS";
            this.LongestRunText.IDS = "IDS_RESULT_MAX_BREAK";
        }
        else
        {
            this.PocketedBallsText.IDS = "IDS_RESULT_DESC_1";
            this.LongestRunText.IDS = "IDS_RESULT_DESC_2";
        }
    }
}
}
