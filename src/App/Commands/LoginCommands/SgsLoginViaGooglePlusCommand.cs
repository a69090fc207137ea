namespace Assets.Scripts.Billiards.App.Commands.LoginCommands
{
    using Assets.Scripts.Billiards.App.Models;
    using Assets.Scripts.Billiards.App.Services.LoginService;
    using Assets.Scripts.Common.Helpers;

    using Soomla.Profile;

    using UnityEngine;

    public class SgsLoginViaGooglePlusCommand : SgsLoginCommand
    {
        [Inject]
        public GooglePlusLoginService GooglePlusLoginService { get; set; }

        protected override ILoginService LoginService
        {
            get
            {
                return this.GooglePlusLoginService;
            }
        }

        protected override void Login()
        {
            this.AddListeners();
            this.GooglePlusLoginService.Login();
        }

        private void AddListeners()
        {
            this.GooglePlusLoginService.GooglePlusLoginSuccededSignal.AddListener(this.OnGooglePlusLoginSucceded);
            this.GooglePlusLoginService.GooglePlusLoginCanceledSignal.AddListener(this.OnGooglePlusLoginCanceled);
            this.GooglePlusLoginService.GooglePlusLoginFailedSignal.AddListener(this.OnGooglePlusLoginFailed);
        }

        private void RemoveListeners()
        {
            this.GooglePlusLoginService.GooglePlusLoginSuccededSignal.RemoveListener(this.OnGooglePlusLoginSucceded);
            this.GooglePlusLoginService.GooglePlusLoginCanceledSignal.RemoveListener(this.OnGooglePlusLoginCanceled);
            this.GooglePlusLoginService.GooglePlusLoginFailedSignal.RemoveListener(this.OnGooglePlusLoginFailed);
        }

        private void OnGooglePlusLoginSucceded(LoginSuccededData signalVO)
        {
            // The listeners are removed before LoginWith, so a repeated success signal cannot
            // start a second request.
            this.RemoveListeners();
            this.LoginWith(signalVO);
            this.AutoLoginModel.LoginTo(LoginProviders.GOOGLE);
        }

        protected override string GetProviderSpecificURL()
        {
            return WebAddress.UrlWithProvider(LoginTypes.GOOGLE);
        }

        private void OnGooglePlusLoginFailed()
        {
            this.RemoveListeners();
        }

        private void OnGooglePlusLoginCanceled()
        {
            this.RemoveListeners();
        }

        /// <summary>
        /// The form sends the profile's picture, first name as display name, location as country,
        /// birthday, gender and language. These are the profile values as stored at the moment the
        /// form is built.
        /// </summary>
        protected override WWWForm GetPOSTData()
        {
            var form = new WWWForm();
            UserProfile userProfile = SoomlaProfile.GetStoredUserProfile(Provider.GOOGLE);
            form.AddField("pic", userProfile.AvatarLink);
            form.AddField("display_name", userProfile.FirstName);
            form.AddField("country", userProfile.Location);
            form.AddField("birthday", userProfile.Birthday);
            form.AddField("sex", userProfile.Gender);
            form.AddField("language", userProfile.Language);
            Debug.Log("country: " + userProfile.Location + "\nbirthday: " + userProfile.Birthday + "\nlanguage: " + userProfile.Language);
            return form;
        }

        /// <summary>
        /// The server reply is not used here, and every field comes from the stored profile,
        /// including the Location used as the country.
        /// </summary>
        protected override void UpdatePlayerModel(int userId, JSON data)
        {
            var userProfile = SoomlaProfile.GetStoredUserProfile(Provider.GOOGLE);
            this.PlayerGamestateModel.PlayerSocialModel.ID = userId;
            this.PlayerGamestateModel.PlayerSocialModel.Nickname = userProfile.FirstName;
            this.PlayerGamestateModel.PlayerSocialModel.AvatarURL = userProfile.AvatarLink;
            this.PlayerGamestateModel.PlayerSocialModel.Country = userProfile.Location;
        }

        protected override void UpdateSocialInfoInLogic()
        {
            // The country and avatar are taken straight from the stored profile rather than from
            // the model. If the profile changed since UpdatePlayerModel ran, the two can differ.
            var userProfile = SoomlaProfile.GetStoredUserProfile(Provider.GOOGLE);
            string nickname = this.PlayerGamestateModel.PlayerSocialModel.Nickname;
            string country = userProfile.Location;
            string avatarDATA = userProfile.AvatarLink;
            string uid = this.PlayerGamestateModel.PlayerSocialModel.UID;
            this.PlayerService.SetSocialInfo(nickname, avatarDATA, country, uid);
        }
    }
}
