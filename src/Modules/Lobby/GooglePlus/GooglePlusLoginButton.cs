/*
 * LoginButton variant that returns the injected SgsLoginViaGooglePlusRequestedSignal from its
 * loginRequestedSignal override.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby.GooglePlus
{
	public class GooglePlusLoginButton : Facebook.LoginButton
	{
		[Inject] public Assets.Scripts.Billiards.App.Services.LoginService.SgsLoginViaGooglePlusRequestedSignal SgsLoginViaGooglePlusRequestedSignal { get ; set; }

		protected override Signal loginRequestedSignal {
			get {
				return SgsLoginViaGooglePlusRequestedSignal;
			}
		}
	}
}
