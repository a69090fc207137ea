/*
 * Sends the answer value set in the inspector for its GameLogicAnswers through AnsweredSignal.
 * OnClick also plays the click sound, whereas SendAnswer sends without sound, which is how
 * TimedButton calls it when its countdown runs out.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Notifications
{
	public class SendAnswerComponent : StrangeBehaviour
	{
		[SerializeField]
		private GameLogicAnswers gameLogicAnswers;

		[SerializeField]
		private int answer;

		[Inject]
		public AnsweredSignal AnsweredSignal { get; set; }

		[Inject]
		public PlayButtonClickSoundSignal PlayButtonClickSoundSignal { get; set; }

		public void OnClick()
		{
			this.SendAnswer();
			PlayButtonClickSoundSignal.Dispatch();
		}

		public void SendAnswer() {
			this.AnsweredSignal.Dispatch(this.gameLogicAnswers, this.answer);
		}
	}
}
