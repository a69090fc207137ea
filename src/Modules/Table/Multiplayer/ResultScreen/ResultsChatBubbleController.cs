/*
 * Shows the sibling ResultsChatBubble with a fixed message whenever the opponent requests a
 * rematch or leaves the table, subscribing in Start and unsubscribing in OnDestroy.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;

public class ResultsChatBubbleController : StrangeBehaviour
{
    private ResultsChatBubble view;

    [Inject]
    public OpponentLeftTableSignal OpponentLeftTableSignal { get; set; }

    [Inject]
    public OpponentRequestedRematchSignal OpponentRequestedRematchSignal { get; set; }

    protected override void Start()
    {
        base.Start();
        // Needs a ResultsChatBubble on the same GameObject; without one, view stays null and both
        // handlers fail when a signal arrives.
        this.view = this.GetComponent<ResultsChatBubble>();

        this.OpponentLeftTableSignal.AddListener(this.OnOpponentLeftTable);
        this.OpponentRequestedRematchSignal.AddListener(this.OnOpponentRequestedRematch);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        this.OpponentLeftTableSignal.RemoveListener(this.OnOpponentLeftTable);
        this.OpponentRequestedRematchSignal.RemoveListener(this.OnOpponentRequestedRematch);
    }

    /// <summary>
    /// Show starts the tween and SetText swaps the key at once, so the new text is visible while
    /// the bubble grows; a later signal replaces the earlier message.
    /// </summary>
    private void OnOpponentRequestedRematch()
    {
        this.view.Show();
        this.view.SetText("IDS_REMATCH_DECLARATION");
    }

    private void OnOpponentLeftTable()
    {
        this.view.Show();
        this.view.SetText("IDS_CHAT_MSG_LEAVE");
    }
}
}
