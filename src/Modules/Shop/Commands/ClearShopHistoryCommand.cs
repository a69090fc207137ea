using Assets.Scripts.Billiards.App.Models;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Shop.Commands
{
    /// <summary>
    /// Command that asks the injected ShopStateModel to clear its shop history; the logic lives in
    /// that model.
    /// </summary>
    public class ClearShopHistoryCommand : Command
	{
		[Inject]
		public ShopStateModel shopStateModel{ get; set; }

		public override void Execute()
		{
			shopStateModel.ClearShopHistory();
		}
	}
}
