/*
 * At Start, sets the HorizontalLayoutGroup's spacing to 100 on screens classified WIDER and 90 on
 * others, then scales it by SpacingCorrectionFactor.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
	public class LobbyCardsSeparator : StrangeBehaviour
	{
		private const float SMALL_CARD_SPACING = 90f;
		private const float BIG_CARD_SPACING = 100f;

		/// <summary>
		/// Multiplier set per instance in the inspector; the default of 1 leaves the base spacing
		/// unchanged.
		/// </summary>
		public float SpacingCorrectionFactor = 1f;
		
		[Inject]
		public ScreenDataModel ScreenDataModel { get; set; }

		[SerializeField]
		private HorizontalLayoutGroup horizontalLayoutGroup;

		protected override void Start()
		{
			base.Start();
			
			horizontalLayoutGroup.spacing =
				(ScreenDataModel.ScreenWidthClassification == ScreenWidthClassification.WIDER)
					? BIG_CARD_SPACING
					: SMALL_CARD_SPACING;
			
			// Example: a WIDER screen with a factor of 1.2 gives 100 × 1.2 = 120.
			horizontalLayoutGroup.spacing = horizontalLayoutGroup.spacing * SpacingCorrectionFactor;

		}
	}
}
