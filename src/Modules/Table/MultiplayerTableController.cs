/*
 * Owns the connection to a multiplayer table for the lifetime of its GameObject. Start subscribes
 * to app state changes, connects with the host, ports, player ID, table location, session and
 * group values, and keeps the screen awake. Update polls table messages every frame. Entering
 * GAME_RESULTS dispatches the end-game summary signal. Leaving CONNECTING_TO_TABLE for a matching,
 * game-select or login state destroys the object, and its OnDestroy disconnects and restores the
 * screen sleep setting.
 */
namespace Assets.Scripts.Billiards.Modules.Table
{
using Assets.Scripts.Billiards.App.Logic.Models;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Services;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MultiplayerTableController : StrangeBehaviour
{
    [Inject]
    public FirstNotificationModel FirstNotificationModel { get; set; }

    [Inject]
    public TableConnectionModel TableConnectionModel { get; set; }

    [Inject]
    public PlayerGamestateModel GamestateModel { get; set; }

    [Inject]
    public GamestateConnectionModel ConnectionModel { get; set; }

    [Inject]
    public TableService TableService { get; set; }

    [Inject]
    public TableModel TableModel { get; set; }

    [Inject]
    public AppStateModel AppStateModel { get; set; }

    [Inject]
    public PrepareEndGameSummarySignal PrepareToShowEndGameSummarySignal { get; set; }

    [Inject]
    public FailReconnectingToTableSignal FailReconnectingToTableSignal { get; set; }

    protected override void Start()
    {
        base.Start();

        // Subscribing before ConnectToTable lets a state change raised during the connect attempt
        // reach OnStateChanged.
        this.AppStateModel.FSM.StateChanged += OnStateChanged;

        this.ConnectToTable();

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    private void OnStateChanged(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
    {
        if (e.CurrentState == AppStates.GAME_RESULTS)
        {
            PrepareToShowEndGameSummarySignal.Dispatch();
        }

        // Example: going from CONNECTING_TO_TABLE to GAME_SELECT destroys the controller, but
        // going from GAME_RESULTS to GAME_SELECT does not, because the previous state must be
        // CONNECTING_TO_TABLE.
        if (CanBackToLobby(e))
        {
            Destroy(this.gameObject);
        }
    }

    private bool CanBackToLobby(FSMStateChangedArgs<AppStates, AppTransitions> e)
    {
        if (e.PreviousState != AppStates.CONNECTING_TO_TABLE)
        {
            return false;
        }

        if (e.CurrentState == AppStates.MATCHING_PLAYERS)
        {
            return true;
        }

        if (e.CurrentState == AppStates.MATCHING_CUP_PLAYERS)
        {
            return true;
        }

        if (e.CurrentState == AppStates.GAME_SELECT)
        {
            return true;
        }

        if (e.CurrentState == AppStates.LOGIN)
        {
            return true;
        }

        return false;
    }

    protected override void OnDestroy()
    {
        // Restores the system sleep timeout that Start replaced with NeverSleep.
        Screen.sleepTimeout = SleepTimeout.SystemSetting;

        this.TableService.Disconnect();
        // Polls once more after Disconnect, since Update stops running once the object is
        // destroyed.
        this.TableService.PollMessages();

        this.AppStateModel.FSM.StateChanged -= OnStateChanged;

        base.OnDestroy();
    }

    private void ConnectToTable()
    {
        // An empty location means there is no table to join, so the FSM goes back and the
        // reconnect-failure signal follows two seconds later on unscaled time.
        if (TableConnectionModel.Location == string.Empty)
        {
            AppStateModel.FSM.ChangeState(AppTransitions.GO_BACK);
            DOVirtual.DelayedCall(2, () => FailReconnectingToTableSignal.Dispatch(), ignoreTimeScale: true);
        }
        else
        {
            TableService.Connect(
                ConnectionModel.host,
                ConnectionModel.ports,
                GamestateModel.PlayerSocialModel.ID,
                TableConnectionModel.Location,
                ConnectionModel.sid,
                ConnectionModel.group_id);
        }
    }

    public void Update()
    {
        // Polling happens here every frame and once in OnDestroy, so disabling the component stops
        // it.
        TableService.PollMessages();
    }
}
}
