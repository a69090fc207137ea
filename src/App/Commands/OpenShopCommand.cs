/*
 * Opens the shop by reusing the injected ShopScene object instead of instantiating a prefab. It
 * marks the shop as seen, activates the scene, and injects and spawns its sub prefabs. It then
 * turns multitouch off and asks the window manager to show the scene as the SHOP window.
 */
using strange.extensions.command.impl;
using UnityEngine;
using strange.extensions.injector.api;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.App.Commands
{
	public class OpenShopCommand : Command
	{
		[Inject]
		public ShowWindowSignal ShowWindowSignal { get; set; }

		[Inject]
		public DisableMultitouchSignal DisableMultitouchSignal { get; set; }

		[Inject("ShopScene")]
		public GameObject shopScene { get; set; }

		[Inject]
		public IInjector Injector{ get; set; }

		[Inject]
		public ShopModel ShopModel { get; set; }

		public override void Execute()
		{
			ShopModel.ShopWasSeenByPlayer = true;
			shopScene.SetActive(true);
			GameObjectHelper.InjectAndSpawnSubPrefabs(shopScene, Injector);

			DisableMultitouchSignal.Dispatch();

			ShowWindowSignal.Dispatch(new WindowContentVO(shopScene, true, WindowManager.Window.SHOP, false));
		}
	}
}
