/*
 * Guest login button: a LoginButton variant whose loginRequestedSignal override returns the
 * injected SgsLoginViaGuestRequestedSignal.
 */
using Assets.Scripts.Billiards.App.Services.LoginService;
using Assets.Scripts.Common.Helpers;
using Gamedesire.SGS.Helpers;
using UnityEngine;
using UnityEngine.Events;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby.Guest
{
	public class GuestLoginButton : Facebook.LoginButton
	{
		[Inject] public SgsLoginViaGuestRequestedSignal SgsLoginViaGuestRequestedSignal { get ; set; }

		protected override Signal loginRequestedSignal {
			get {
				return SgsLoginViaGuestRequestedSignal;
			}
		}
	}
}
