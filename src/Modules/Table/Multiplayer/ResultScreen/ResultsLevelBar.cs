/*
 * Animates the level bar for one side of the result screen. It first shows the level and XP as
 * they were before the match, by subtracting the XP gained. It then shows the gain and, after two
 * seconds, animates the bar to the current XP. When the gain is still zero, it waits for XPGained
 * to change.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;

public class ResultsLevelBar : StrangeBehaviour, IPlayerResults
{
    [UnityEngine.SerializeField]
    private LevelBarController levelBarController;

    [Inject]
    public AppStateModel AppStateModel { get; set; }

    [Inject]
    public ConfigModel ConfigModel { get; set; }

    private PlayerGameResultsModel resultsModel;

    private PlayerInformationModel playerInformationModel;

    public void Init(bool IsPlayer, PlayerGameResultsModel resultsModel, PlayerInformationModel playerInformationModel)
    {
        this.resultsModel = resultsModel;
        this.playerInformationModel = playerInformationModel;

        this.levelBarController.SetLevel(this.playerInformationModel.Level.Value);

        this.InitLevelAndExperience();
        this.SetupUpdateLevel();
    }

    private void InitLevelAndExperience()
    {
        if (this.levelBarController == null)
        {
            return;
        }

        // Example: a current Xp of 1250 and an XPGained of 150 give an xp of 1100, and the level
        // is computed from that with the current game's XP table.
        int xp = (int)this.playerInformationModel.Xp - this.resultsModel.XPGained.Value;

        int level = LevelHelper.CalculateLevel(xp, this.ConfigModel.TableXPRequired[this.AppStateModel.CurrentGame.Value]);

        this.levelBarController.SetLevel(level);
        this.levelBarController.SetXp(xp, this.AppStateModel.CurrentGame.Value);
        this.levelBarController.SetXpGained(0);
    }

    private void SetupUpdateLevel()
    {
        // A zero gain is taken as not yet reported, so the handler waits for the model to change.
        if (this.resultsModel.XPGained.Value == 0)
        {
            this.resultsModel.XPGained.ValueChanged += this.UpdateLevel;
        }
        else
        {
            this.UpdateLevel();
        }
    }

    private void UpdateLevel()
    {
        // Unsubscribing first matters, because setting XPGained to 0 below would otherwise raise
        // ValueChanged and call this method again.
        this.resultsModel.XPGained.ValueChanged -= this.UpdateLevel;
        this.levelBarController.SetXpGained(this.resultsModel.XPGained.Value);
        // Zeroing the model consumes the gain, which has already been passed to the bar.
        this.resultsModel.XPGained.Value = 0;

        // The two-second delay ignores the time scale, so it elapses even when the time scale is
        // zero.
        DOVirtual.DelayedCall(2, () => this.levelBarController.UpdateLevelBar(this.AppStateModel.CurrentGame.Value, (int)this.playerInformationModel.Xp), ignoreTimeScale: true);
    }
}
}
