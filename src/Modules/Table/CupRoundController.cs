/*
 * On start, shows the localized round label followed by the tournament round as a count out of
 * three.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table
{
	public class CupRoundController : StrangeBehaviour
	{
		[SerializeField]
		private VocabularyTextSetter text;

		[Inject]
		public TableConnectionModel TableConnectionModel { get; set; }

		protected override void Start ()
		{
			base.Start ();
			UpdateRound ();
		}

		void UpdateRound ()
		{
			// The tournament round is shown one-based, so round 0 prints " 1/3". This runs only
			// from Start, so later changes to the round are not redrawn.
			text.Set ("IDS_ROUND", new AppendTextFormater (string.Empty, " {0}/3", TableConnectionModel.TournamentRound + 1));
		}
	}
}
