using Assets.Scripts.Billiards.App.Services.Assets;
using System.Collections;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
	/// <summary>
	/// Task that preloads all non blocking/mendatory bundles. This means those bundles will be cached in advance to make sure as specified they do not block the loading.
	/// </summary>
	public class AssetsBundlesNonBlockingPreloader : AbstractPreloaderTask
	{
		[Inject]
		public RequiredBundlesService RequiredBundlesService { get; set; }

		[Inject]
		public AssetBundlesRepository AssetBundlesRepository { get; set; }


		public override float Progress { get { return 0f; } }

		protected override IEnumerator TaskCoroutine()
		{
			foreach(var bundle in RequiredBundlesService.RequiredNonBlockingBundles)
			{
				CoroutineRunner.StartCoroutine(AssetBundlesRepository.LoadByURL(bundle.url, bundle.version));
			}

			yield return base.TaskCoroutine();
		}
	}
}
