/*
 * LoginButton variant backed by FakeSgsLoginRequestedSignal that deactivates its own GameObject at
 * Start in any non-editor run.
 */
using Assets.Scripts.Billiards.App.Services.LoginService;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby.Facebook
{
	public class FakeLoginButton : LoginButton
	{
		[Inject] public FakeSgsLoginRequestedSignal FakeLoginRequestedSignal { get ; set; }

		protected override void Start()
		{
			base.Start();

			// Application.isEditor is false in built players, so there the button never stays
			// visible.
			if(!Application.isEditor)
			{
				gameObject.SetActive(false);
			}
		}

		protected override Signal loginRequestedSignal {
			get {
				return FakeLoginRequestedSignal;
			}
		}
	}
}
