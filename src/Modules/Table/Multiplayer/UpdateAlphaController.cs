/*
 * Sends the cue angle to the table service while the table is in its START state and input is
 * enabled. It sends at most once per delayTime seconds, and only when the value has changed since
 * the last send. Each input change resets the delay and forgets the last sent value.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer
{
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Services;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

public class UpdateAlphaController : StrangeBehaviour
{
    [Inject]
    public TableService TableService { get; set; }

    [Inject]
    public InputEnabledModel InputEnabledModel { get; set; }

    [Inject]
    public StateInTable StateInTable { get; set; }

    [Inject]
    public CueModel CueModel { get; set; }
    
    /// <summary>
    /// Seconds between sends; 0.33 s caps the rate at about three sends a second.
    /// </summary>
    public float delayTime = 0.33f;

    float delay = 0;

    double lastSend;

    protected override void Start()
    {
        base.Start();

        this.InputEnabledModel.InputEnabled += this.onInputChange;
    }

    protected override void OnDestroy()
    {
        this.InputEnabledModel.InputEnabled -= this.onInputChange;

        base.OnDestroy();
    }

    void onInputChange(InputEnabledModel model)
    {
        this.delay = delayTime;
        // Setting -1 makes the next send happen after the delay, unless the angle is exactly -1.
        this.lastSend = -1;
    }

    void Update()
    {
        if (this.StateInTable.TableState == TableStates.START && this.InputEnabledModel.IsEnabled)
        {
            this.delay -= Time.deltaTime;
            if (this.delay <= 0f && this.lastSend != this.CueModel.Alpha)
            {
                this.delay = this.delayTime;
                this.SendCueAlpha();
                this.lastSend = this.CueModel.Alpha;
            }
        }
    }
    
    void SendCueAlpha()
    {
        this.TableService.SendCueAlpha();
    }
}
}
