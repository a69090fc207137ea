/*
 * LoginButton variant that returns the injected SgsLoginViaFacebookRequestedSignal from its
 * loginRequestedSignal override.
 */
using Assets.Scripts.Billiards.Modules.Lobby.Facebook;
using Assets.Scripts.Billiards.App.Services.LoginService;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby.Facebook
{
	public class FacebookLoginButton : LoginButton
	{
		[Inject] public SgsLoginViaFacebookRequestedSignal SgsLoginViaFacebookRequestedSignal { get ; set; }

		protected override Signal loginRequestedSignal {
			get {
				return SgsLoginViaFacebookRequestedSignal;
			}
		}
	}
}
