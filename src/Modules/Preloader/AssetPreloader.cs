using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Billiards.Modules.Preloader.Tasks;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using strange.extensions.injector.api;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Preloader
{
	public class AssetPreloader : StrangeBehaviour
	{
		[SerializeField]
		private GameObject loaderGameObject;

		[SerializeField]
		private Image loadingBar;

		[SerializeField]
		private VocabularyTextSetter loadingText;

        [Inject]
		public BilliardsAssetManager AssetManager { get; set; }
       
        [Inject]
        public LoadingFinishedSignal LoadingFinishedSignal { get; set; } 
		
		[Inject]
		public LoadingStartedSignal LoadingStartedSignal { get; set; } 

		[Inject]
		public IInjector Injector { get; set; }

		[Inject]
		public AnalyticsEvents AnalyticsEvents { get; set; }

		[Inject]
		public AnalyticsService AnalyticsService { get; set; }
		
		[Inject]
		public ICoroutineRunner RoutineRunner { get; set; }
		
		AssetsPreloaderTaskManager assetsPreloaderManager;
		protected override void Start() 
		{
			base.Start();
            assetsPreloaderManager = new AssetsPreloaderTaskManager();

			Injector.Inject(assetsPreloaderManager);

			Screen.sleepTimeout = SleepTimeout.NeverSleep;

			Application.backgroundLoadingPriority = ThreadPriority.High;
			if(Screen.currentResolution.height * Screen.currentResolution.width <= 768 * 1024)
			{
				QualitySettings.SetQualityLevel(QualitySettings.names.ToList().IndexOf("SD"));
			} 
			else
			{
				QualitySettings.SetQualityLevel(QualitySettings.names.ToList().IndexOf("HD"));
			}
			assetsPreloaderManager.AddTask<CreateModalWindowPreloaderTask>();
			assetsPreloaderManager.AddTask<AssetsBundlesPreloaderTask>();
			assetsPreloaderManager.AddTask<AssetsBundlesNonBlockingPreloader>(1);
			assetsPreloaderManager.AddTask<CreateGlobalServicesPreloaderTask>(1);
			assetsPreloaderManager.AddTask<CheckMaintenancePreloaderTask>(2);
			assetsPreloaderManager.AddTask<CheckUpdatePreloaderTask>(3);
			assetsPreloaderManager.AddTask<AssetsHolderPreloaderTask>(4);//Creation of shop, top bar and other static things that dont require maintenance or config
			assetsPreloaderManager.AddTask<CreatePlayerProfilePreloaderTask>(5);//Creation of player profile here as the config of the different game mode playable next depends on it
      		assetsPreloaderManager.AddTask<CreateShopPreloaderTask>(5);
			assetsPreloaderManager.AddTask<CreateRankingsPreloaderTask>(5);//Creation of ranking as it requires the social model to be initialized
			assetsPreloaderManager.AddTask<CreateSettingsPreloaderTask>(6);
			assetsPreloaderManager.AddTask<CreateTopBarPreloaderTask>(6);

			assetsPreloaderManager.AddTask<CreateFriendsRankingsPreloaderTask>(7);//Friend rankings depends on online players data that already should be loaded.
			assetsPreloaderManager.AddTask<HideBackgroundImagePreloaderTask>(8);
			assetsPreloaderManager.AddTask<CreateLobbyPreloaderTask>(8);

			assetsPreloaderManager.OnComplete += AssetsPreloaderManagerOnComplete;
			LoadingStartedSignal.Dispatch();
           
			DOVirtual.DelayedCall(0, ()=>assetsPreloaderManager.Start());

			//some devices overheat when, due to high resolution, everything is antialiased. This is a dirty to fix it.
			ResolveAntiAlisasing(250f);
			ResolveResolution(300f);
		}

		//Disable anti aliasses as they are hardly visible, but can end up wasting a lot of vram
		private void ResolveAntiAlisasing(float dpiThreshold)
		{
			
			if(Screen.dpi >= dpiThreshold)
			{
				QualitySettings.antiAliasing = 0;
			}
		}

		//Reduces the resolution to have a minimum 75% resolutioj
		private void ResolveResolution(float maxDPI)
		{
			if(Screen.dpi > maxDPI)
			{
				int smallerResolutionWidth = (Screen.currentResolution.width) * 3 / 4;
				int smallerResolutionHeight = (Screen.currentResolution.height) * 3/ 4;

				Screen.SetResolution(smallerResolutionWidth, smallerResolutionHeight, true);
			}
		}

		void AssetsPreloaderManagerOnComplete(object sender, EventArgs e)
		{
			LoadingFinishedSignal.Dispatch();
			Destroy(loaderGameObject);
		}

		private void Update()
		{
			SetProgressBar();
		}

		private void SetProgressBar()
		{
			loadingBar.fillAmount = assetsPreloaderManager.Progress;
			loadingText.Set("IDS_LOADING", new AppendTextFormater(string.Empty, " {0}%", (int)(loadingBar.fillAmount * 100)));
		}
	}
}
