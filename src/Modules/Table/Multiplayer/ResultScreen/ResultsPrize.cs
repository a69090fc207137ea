/*
 * Shows the table's RealPrize in the counter once, at Start; later changes to the table config are
 * not reflected.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

public class ResultsPrize : StrangeBehaviour
{
    [SerializeField]
    private CounterValueChanger ValueChanger;

    [Inject]
    public TableModel TableModel { get; set; }

    protected override void Start()
    {
        base.Start();

        this.ValueChanger.SetValue(this.TableModel.TableConfig.Value.RealPrize);
    }
}
}
