/*
 * Stores tutorial progress in PlayerPrefs: the last finished step reads as -1 until one is saved,
 * and the finished flag counts only when stored as 1. Each write calls Save straight away, while
 * TutorialReady is kept only in memory.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models
{
    public class AppTutorialModel
    {
        public int LastFinishedStep
        {
            get { return PlayerPrefs.GetInt("LastTutorialStep", -1); }
        }

        public bool TutorialFinished
        {
            get { return PlayerPrefs.GetInt("TutorialFinished", 0) == 1; }
        }

        public void FinishTutorial()
        {
            PlayerPrefs.SetInt("TutorialFinished", 1);
            PlayerPrefs.Save();
        }

        public void FinishStep(int step)
        {
            PlayerPrefs.SetInt("LastTutorialStep", step);
            PlayerPrefs.Save();
        }

        public bool TutorialReady { get; set; }
    }
}
