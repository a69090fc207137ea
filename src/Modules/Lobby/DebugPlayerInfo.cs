/*
 * Lobby player widget that sets itself up at Start and again on every LoginFlowFinishedSignal.
 * Each setup re-runs injection, activates all direct children, and after a short delay loads the
 * player's avatar through the asset manager coroutine. The loaded texture is shown in the avatar
 * image and stored on PlayerSocialModel. The widget also opens the player's own profile and
 * exposes IsActive for IButtonActive.
 */
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Iso;
using Assets.Scripts.Billiards.Modules.Lobby;
using Assets.Scripts.Billiards.Modules.PhotonSchmotonNetwork;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.PlayerProfile;
using Assets.Scripts.Billiards.Modules.Services.PhotonAPI.Port.Service;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using Gamedesire.SGS.Helpers;
using Gamedesire.SGS.Processes.LoginFlow.Preparation;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
    public class DebugPlayerInfo : StrangeBehaviour, IButtonActive
    {
        [SerializeField]
        private AvatarRawImage avatar;
        [Inject] public LoginFlowFinishedSignal connectedToServer { get; set; }
        [Inject] public PlayerGamestateModel playerGamestateModel { get; set; }
        
        [Inject] public LoginModel LoginModel { get; set; }

        [Inject] public GalsaroCountChangedSignal galsaroCountChangedSignal { get; set; }

        [Inject] public OpenPlayerProfileSignal OpenPlayerProfileSignal { get; set; }
	    
        /// <summary>
        /// Starts true, and nothing in this class changes it.
        /// </summary>
        NotifiableValue<bool> isActive = new NotifiableValue<bool>(true);

        [Inject] public IInjector injector { get; set; }

		[Inject] public ICoroutineRunner CoroutineRunner { get; set; }
		[Inject] public BilliardsAssetManager AssetManager { get; set; }

        protected override void Start()
        {
            base.Start();
            
            connectedToServer.AddListener(OnConnected);
	        // Called once directly as well as subscribed, so setup does not wait for the next
	        // login to finish.
	        OnConnected();
        }

        protected override void OnDestroy()
        {
            connectedToServer.RemoveListener(OnConnected);
            base.OnDestroy();
        }

        private void OnConnected()
        {
	        // Runs injection on this instance again each time setup runs.
	        injector.Inject(this, false);

	        // Only direct children are activated; deeper descendants keep their own active state.
	        for (var i = 0; i < transform.childCount; i++)
	        {
		        transform.GetChild(i).gameObject.SetActive(true);
	        }

	        // Waits 0.1 seconds ignoring time scale (the true argument), then starts the avatar
	        // download with the ID and URL read at that moment.
	        DOVirtual.DelayedCall(0.1f, () =>
	        {
		        CoroutineRunner.StartCoroutine(
			        AssetManager.GetAvatar(playerGamestateModel.PlayerSocialModel.ID, 
										   playerGamestateModel.PlayerSocialModel.AvatarURL,
					        (Texture2D t) =>
					        {
						        avatar.SetCenterTexture(t);
						        // Stores the texture on the social model as well as displaying it.
						        playerGamestateModel.PlayerSocialModel.AvatarTexture = t;
					        }));
	        }, true);
			
        }
        
        /// <summary>
        /// Returns whatever the avatar image currently holds, which is the previous texture until
        /// the delayed load has finished.
        /// </summary>
        public Texture getUserAvatarTexture()
        {
            return avatar.texture;
        }
        
        public void OpenPlayerProfile()
        {
            // Opens the profile on its Profile tab for the current player's own ID.
            OpenPlayerProfileSignal.Dispatch(playerGamestateModel.PlayerSocialModel.ID,
												Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.PROFIL_TAB_TYPE.Profile);
        }
	    
        public NotifiableValue<bool> IsActive { get { return isActive; } }
    }
}
