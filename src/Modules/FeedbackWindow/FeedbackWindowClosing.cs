using System;
using Assets.Scripts.Billiards.App.WindowManager;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.FeedbackWindow
{
    // Sits on the feedback window and tells when the window has closed, however it closed
    public class FeedbackWindowClosing : MonoBehaviour, IAfterWindowAnimationOut
    {
        public Action Closed;

        public void AfterAnimationOut()
        {
            Closed();
        }
    }
}
