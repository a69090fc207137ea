/*
 * Renders one player in the cup tree: flag, level, avatar texture, ready indicator, winner badge,
 * defeat darkening and turn marker, and opens that player's profile on request. SetAvatar
 * subscribes to a NotifiableValue texture, so a texture that loads later still refreshes the
 * image. The first texture fades in once per player, and HidePlayer resets that. OpenPlayerProfile
 * dispatches only while UserId is positive, and HidePlayer sets it back to 0.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.Modules.PlayerProfile;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.View
{
	public class PlayerAvatarView : EventView
	{

		#region [Injects]
		[Inject]
		public OpenPlayerProfileSignal OpenPlayerProfileSignal { get; set; }
		#endregion [Injects]


		[SerializeField]
		private GetContent Indicator;
		[SerializeField]
		private GameObject PlayerReady;
		[SerializeField]
		private FlagImageController FlagImageController;
		[SerializeField]
		private Text Level;
		[SerializeField]
		private AvatarRawImage Avatar;
		[SerializeField]
		private GameObject Winner;
		[SerializeField]
		private AvatarRawImage DefeatDarkAvatar;
		[SerializeField]
		private GameObject Turn;
		private NotifiableValue<Texture> Texture;
		private int UserId;
		private bool IsAvataReady;



		protected override void OnDestroy()
		{
			// The tweens are killed and the handler removed only if SetAvatar has run, since
			// Texture is null until then.
			if (Texture != null)
			{
				Avatar.DOKill();
				DefeatDarkAvatar.DOKill();
				DOTween.Kill(Turn);
				Texture.ValueChanged -= OnTextureChange;
			}
		}

		public void SetFlag(string country)
		{
			FlagImageController.SetFlag(country);
		}

		public void SetLevel(int level)
		{
			Level.text = level.ToString();
		}



		public void SetAvatar(NotifiableValue<Texture> texture)
		{
			Texture = texture;

			Texture.ValueChanged += OnTextureChange;
			// An already loaded texture is shown at once; otherwise the image waits for
			// ValueChanged.
			if(Texture.Value != null)
			OnTextureChange();
		}

		void OnTextureChange()
		{
			Avatar.SetCenterTexture(Texture.Value);

			if (!IsAvataReady)
			{
				IsAvataReady = true;
				// From() animates alpha up from 0 to its current value, and only on the first
				// texture after a reset.
				Avatar.DOFade(0f, 0.3f).From();
			}
		}

		public void ShowPlayer()
		{
			HideIndicator();
			AnimateActiveObjectHelper.AnimationIn(PlayerReady);
			DefeatDarkAvatar.DOFade(0f, 0.3f);
		}

		public void HidePlayer()
		{
			UserId = 0;
			IsAvataReady = false;
			// HidePlayer reuses SetDefeat to darken the empty slot.
			SetDefeat();
			AnimateActiveObjectHelper.AnimationIn(Indicator.Content);
			AnimateActiveObjectHelper.AnimationOut(PlayerReady);
			
		}

		public void HideIndicator()
		{
			AnimateActiveObjectHelper.AnimationOut(Indicator.Content);
		}

		public void SetWinner()
		{
			AnimateActiveObjectHelper.AnimationIn(Winner);
		}
		public void SetDefeat()
		{
			DefeatDarkAvatar.DOFade(1f, 0.3f);
		}


		public void SetPlayerId(int id)
		{
			UserId = id;
		}

		public void OpenPlayerProfile()
		{
			if (UserId > 0)
			OpenPlayerProfileSignal.Dispatch(UserId, PROFIL_TAB_TYPE.Profile);
		}

		public void SetTurn(bool on)
		{


			if (on)
			{
				// Killing with complete set to true snaps any running turn animation to its end
				// before the new one starts.
				DOTween.Kill(Turn, true);
				AnimateActiveObjectHelper.AnimationIn(Turn);
			}
			else
			{
				DOTween.Kill(Turn, true);
				AnimateActiveObjectHelper.AnimationOut(Turn);
			}
		}
	}
}
