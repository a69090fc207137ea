using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.FeedbackWindow
{
    // Opens the device's mail to the feedback address, the feedback's type as the subject
    public class SendFeedbackEmailCommand : Command
    {
        [Inject]
        public FeedbackType FeedbackType { get; set; }

        public override void Execute()
        {
            Application.OpenURL("mailto:" + WebAddress.FeedbackEmail + "?subject=" + FeedbackType);
        }
    }
}
