/*
 * Counts down from fullTime each frame and shows label IDS with the whole remaining seconds
 * appended. When the count reaches zero, it sends its SendAnswerComponent's answer.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.Notifications
{
    public class TimedButton : StrangeBehaviour
    {
		[SerializeField]
		private VocabularyTextSetter text;

		[SerializeField]
		private SendAnswerComponent answer;

        [SerializeField]
        private string IDS;

        [SerializeField]
        private float fullTime;

        private float remainingTime;

        protected override void Start()
        {
            base.Start();
            this.remainingTime = this.fullTime;
        }

        public void Update() {
            this.remainingTime -= Time.deltaTime;
			// The clamp keeps the label at 0 instead of −1 and lets the Approximately check below
			// hit. Example: 4.7 s left shows " (4)".
			this.remainingTime = Mathf.Max(this.remainingTime, 0f);
			this.text.Set(this.IDS, new AppendTextFormater(string.Empty, " ({0})", Mathf.Floor(this.remainingTime)), new string[0]);
			if (Mathf.Approximately(this.remainingTime, 0f))
			{
				// Disabling stops Update, so the answer is sent only once.
				base.enabled = false;
				answer.SendAnswer();
			}
		}
    }
}
