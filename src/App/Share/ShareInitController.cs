/*
 * Prepares the referenced ShareController once at start and then removes itself. It looks up
 * localized title and description for the configured ids with a "_PLP" suffix and picks one image
 * from the list at random.
 */
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Common.Helpers;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Share
{
    public class ShareInitController : StrangeBehaviour
    {
        [SerializeField]
        private ShareController ShareController;
        [SerializeField]
        private string TitleIDS;
        [SerializeField]
        private string DescriptionIDS;
        [SerializeField]
        private List<string> RandomImages;
        [SerializeField]
        private string Path;
        [Inject]
        public IVocabularyService Vocabulary { get; set; }

        protected override void Start()
        {
            base.Start();

            string titleIDS = TitleIDS;
            string descriptionIDS = DescriptionIDS;
            string path = Path + "plp_";
            titleIDS += "_PLP";
            descriptionIDS += "_PLP";

            // Range with int arguments excludes the upper bound, so imageId runs from 0 to
            // Count-1; an empty list gives 0, and the index below then throws
            // ArgumentOutOfRangeException.
            int imageId = UnityEngine.Random.Range(0, RandomImages.Count);
            // For example, TitleIDS "SHARE_TITLE" looks up "SHARE_TITLE_PLP", and Path "share/"
            // with image "a.png" gives "share/plp_a.png".
            ShareController.Init(Vocabulary.GetIDS(titleIDS),
                                 Vocabulary.GetIDS(descriptionIDS),
                                 path + RandomImages[imageId]);
            // Destroys only this component, leaving the GameObject and the ShareController in
            // place.
            Destroy(this);
        }
    }
}
