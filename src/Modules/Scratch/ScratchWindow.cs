/*
 * On start, fills in the parts of the scratch window. It sets the description label to a localized
 * sentence and gives the same reward sprite list to both the reward list and the scratch
 * component. Each part is reached through the Content object of a GetContent holder.
 */
using Assets.Scripts.Common.Helpers;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Scratch
{
    public class ScratchWindow : StrangeBehaviour
    {
        //Service

        [Inject]
        public Billiards.App.Services.IVocabularyService VocabularyService { get; set; }

        //Rewards

        [SerializeField]
        private List<Sprite> rewardIcons;

        //Content

        [SerializeField]
        private GetContent scratchContent;

        [SerializeField]
        private GetContent rewardListContent;

        [SerializeField]
        private GetContent descriptionContent;

        //Lifecycle
        protected override void Start()
        {
            base.Start();
            var description = descriptionContent.GetComponent<GetContent>().Content.GetComponent<Text>();
            description.text = GetDescription();
            var s = rewardListContent.GetComponent<GetContent>().Content.GetComponent<ScratchRewardList>();
            // Both parts share one list instance, so index i refers to the same reward's sprite in
            // each.
            s.RewardIcons = rewardIcons;
            var scratch = scratchContent.GetComponent<GetContent>().Content.GetComponent<Scratch>();
            scratch.RewardIcons = rewardIcons;
        }

        private string GetDescription()
        {
            // For example, vocabulary entries "TO WIN" and "SCRATCH THREE" produce "To win scratch
            // three".
            var description = VocabularyService.GetIDS("IDS_TO_WIN").ToLower();
            // Reading description[0] throws if the IDS_TO_WIN text is empty.
            description = char.ToUpper(description[0]) + description.Substring(1);
            description += " " + VocabularyService.GetIDS("IDS_TO_WIN_DESC").ToLower();
            return description;
        }
    }
}
