/*
 * After injection, puts the asset manager's default avatar texture in the centre of the
 * AvatarRawImage, which must be on the same object.
 */
using Assets.Scripts.Common.Helpers;
using strange.extensions.mediation.impl;
using Assets.Scripts.Billiards.Modules.Preloader;

namespace Assets.Scripts.Billiards.App.Components
{
	public class DefaultAvatarSetter : StrangeBehaviour
	{		
		[Inject]
		public BilliardsAssetManager AssetManager { get; set; }
		[PostConstruct]
		public void PostConstruct()
		{
			AvatarRawImage avatar = GetComponent<AvatarRawImage> ();
			avatar.SetCenterTexture (AssetManager.DefalutAvatar);
		}
	}
}
