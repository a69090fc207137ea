/*
 * Writes the table config's RealPrize into a UI text once, at Start. The text doesn't refresh if
 * the config changes afterwards.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;
using Assets.Scripts.Billiards.Modules.Table.Model;

namespace Assets.Scripts.Billiards.Modules.Table
{
    public class TableStakeController : StrangeBehaviour
    {
        [UnityEngine.SerializeField]
        private Text text;

        [Inject]
        public TableModel TableModel { get; set; }

        protected override void Start()
        {
            base.Start();

            UpdatePrize();
        }

        private void UpdatePrize()
        {
            text.text = TableModel.TableConfig.Value.RealPrize.ToString();
        }
    }
}
