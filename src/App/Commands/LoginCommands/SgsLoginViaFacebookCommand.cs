/*
 * Runs the Facebook variant of the login flow. Login subscribes to the service's three result
 * signals and then starts the Facebook login. Each outcome unsubscribes from all three, and only
 * success goes on to LoginWith and records Facebook for auto-login. With no POST data, the
 * player-data request is a GET. The nickname and the Graph picture URL come from the stored
 * profile, and the country comes from the server reply.
 */
namespace Assets.Scripts.Billiards.App.Commands.LoginCommands
{
    using Assets.Scripts.Billiards.App.Models;
    using Assets.Scripts.Billiards.App.Services.LoginService;
    using Assets.Scripts.Common.Helpers;

    using Soomla.Profile;

    using UnityEngine;

    public class SgsLoginViaFacebookCommand : SgsLoginCommand
    {
        [Inject]
        public FacebookLoginService FacebookLoginService { get; set; }

        protected override ILoginService LoginService
        {
            get
            {
                return this.FacebookLoginService;
            }
        }

        protected override void Login()
        {
            // Listeners are added before Login, so a result raised during Login is still heard.
            this.AddListeners();
            this.FacebookLoginService.Login();
        }

        private void AddListeners()
        {
            this.FacebookLoginService.FacebookLoginSuccededSignal.AddListener(this.OnFacebookLoginSucceded);
            this.FacebookLoginService.FacebookLoginCanceledSignal.AddListener(this.OnFacebookLoginCanceled);
            this.FacebookLoginService.FacebookLoginFailedSignal.AddListener(this.OnFacebookLoginFailed);
        }

        private void RemoveListeners()
        {
            this.FacebookLoginService.FacebookLoginSuccededSignal.RemoveListener(this.OnFacebookLoginSucceded);
            this.FacebookLoginService.FacebookLoginCanceledSignal.RemoveListener(this.OnFacebookLoginCanceled);
            this.FacebookLoginService.FacebookLoginFailedSignal.RemoveListener(this.OnFacebookLoginFailed);
        }

        private void OnFacebookLoginSucceded(LoginSuccededData signalVO)
        {
            // The listeners are removed first, so any later signal from the service does not run
            // the login again.
            this.RemoveListeners();
            this.LoginWith(signalVO);
            this.AutoLoginModel.LoginTo(LoginProviders.FACEBOOK);
        }

        /// <summary>
        /// A failure or a cancel only unsubscribes. No login flags are reset here.
        /// </summary>
        private void OnFacebookLoginFailed()
        {
            this.RemoveListeners();
        }

        private void OnFacebookLoginCanceled()
        {
            this.RemoveListeners();
        }

        protected override string GetProviderSpecificURL()
        {
            return WebAddress.UrlWithProvider(LoginTypes.FACEBOOK);
        }

        protected override WWWForm GetPOSTData()
        {
            return null;
        }

        protected override void UpdatePlayerModel(int userId, JSON data)
        {
            var userProfile = SoomlaProfile.GetStoredUserProfile(Provider.FACEBOOK);
            this.PlayerGamestateModel.PlayerSocialModel.ID = userId;
            this.PlayerGamestateModel.PlayerSocialModel.Nickname = userProfile.FirstName;
            this.PlayerGamestateModel.PlayerSocialModel.AvatarURL = "https://graph.facebook.com/" + userProfile.ProfileId + "/picture?type=large";
            this.PlayerGamestateModel.PlayerSocialModel.Country = JSONUtils.TryGetField(data, "country");
        }

        /// <summary>
        /// Reads back the values UpdatePlayerModel stored, together with the UID set in LoginWith.
        /// SetSocialInfo takes the avatar before the country.
        /// </summary>
        protected override void UpdateSocialInfoInLogic()
        {
            string nickname = this.PlayerGamestateModel.PlayerSocialModel.Nickname;
            string country = this.PlayerGamestateModel.PlayerSocialModel.Country;
            string avatarDATA = this.PlayerGamestateModel.PlayerSocialModel.AvatarURL;
            string uid = this.PlayerGamestateModel.PlayerSocialModel.UID;
            this.PlayerService.SetSocialInfo(nickname, avatarDATA, country, uid);
        }
    }
}
