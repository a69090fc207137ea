/*
 * On click, opens a fixed rules page address through Application.OpenURL.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Settings
{
    public class StartRulesTutorialSettings : StrangeBehaviour
    {
        public void OnClick()
        {
            Application.OpenURL("https://billiards.example/blog/game-basics,11");
        }
    }
}
