/*
 * Runs the first steps of app start. It initializes the vocabulary with the device locale, starts
 * the coroutine runner and records the first run time once. It then spawns the loading screen with
 * injection at the local origin, binds its instances, and turns off Unity's debug logging.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class RootStartCommand : Command
    {
        [Inject]
        public IVocabularyService VocabularyService { get; set; }
		
        [Inject]
		public strange.extensions.injector.api.IInjector Injector{ get; set; }

		[Inject]
		public RootContext rootContext { get; set; }

		[Inject]
		public ICoroutineRunner coroutineRunner { get; set; }

        public override void Execute()
        {
			VocabularyService.Initialize(Globalization.GetLocale());
            coroutineRunner.Init();
            // The key is written only when absent, so it keeps the UTC Unix timestamp of the first
            // launch, stored as a string.
            if (!PlayerPrefs.HasKey("FirstRunTimestamp"))
                PlayerPrefs.SetString("FirstRunTimestamp", DateTimeUtil.ToUnixTimestamp(System.DateTime.UtcNow).ToString());

            GameObject prefabLoadingSceneContext = Resources.Load<GameObject>("Prefabs/AssetManager/LoadingScreen");
            GameObject go = GameObjectHelper.InstantiateWithSubPrefabs(prefabLoadingSceneContext, Injector);
            go.transform.localPosition = new Vector3(0f,0f,0f);
            GameObjectHelper.BindInstances(go);
            // Logging is turned off only after the loading screen is created, so messages logged
            // before this line still appear.
            UnityEngine.Debug.logger.logEnabled = false;

        }
    }
}
