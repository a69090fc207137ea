/*
 * Shares a story to Facebook or Twitter through Soomla from two buttons. Init stores the title,
 * description and relative image path and attaches the button listeners, and OnDestroy detaches
 * them. Share prefixes the image path with the CDN address and passes it, the app link and the
 * product name to the story dialog.
 */
using Assets.Scripts.Common.Helpers;
using Soomla.Profile;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.App.Share
{
    public class ShareController : StrangeBehaviour
    {
        [SerializeField]
        private Button ShareButtonFb;
        [SerializeField]
        private Button ShareButtonTwitter;

        private string Title;
        private string Description;
        private string ImageLink;

        public void Init(string title, string description, string imageLink)
        {
            this.Title = title;
            this.Description = description;
            this.ImageLink = imageLink;

            // Calling Init more than once adds the listeners again, and each click would then open
            // the dialog once per call.
            ShareButtonFb.onClick.AddListener(ShareFB);
            ShareButtonTwitter.onClick.AddListener(ShareTwitter);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            ShareButtonFb.onClick.RemoveListener(ShareFB);
            ShareButtonTwitter.onClick.RemoveListener(ShareTwitter);
        }

        private void ShareFB()
        {
            Share(Provider.FACEBOOK);
        }

        private void ShareTwitter()
        {
            Share(Provider.TWITTER);
        }

        private void Share(Provider provider)
        {
            // ImageLink is appended directly to the CDN base with no separator added, so it must
            // be a relative path in the form the base expects.
            string imageLink = WebAddress.LinkToCDN() + ImageLink;
            string link      = WebAddress.LinkToApp();

            SoomlaProfile.UpdateStoryDialog(provider, this.Title, Application.productName, this.Description, link, imageLink, string.Empty);
        }
    }
}
