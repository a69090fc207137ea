using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Services.Assets;
using System.Collections;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
	/// <summary>
	/// Handles the loading of the platform asset bundle. this means it will load all the prefabs that can later be
	/// injected or instantiate throughout the app. Also it preloads sounds.
	/// </summary>
	public class AssetsBundlesPreloaderTask : AbstractPreloaderTask
	{
		[Inject]
		public RequiredBundlesService RequiredBundlesService { get; set; }

		[Inject]
		public AssetBundlesRepository AssetBundlesRepository { get; set; }

		[Inject]
		public IVocabularyService VocabularyService { get; set; }

		public override float Progress { get { return 0f; } }

		protected override IEnumerator TaskCoroutine()
		{
			yield return RequiredBundlesService.GetRequiredAssets();
			foreach (var bundle in RequiredBundlesService.RequiredBlockingBundles)
			{
				yield return AssetBundlesRepository.LoadByURL(bundle.url, bundle.version);
			}

			VocabularyService.Initialize(Globalization.GetLocale());
			yield return base.TaskCoroutine();
		}
	}
}
