/*
 * Runs guest login without waiting for a provider result. Login reports an attempt status, posts
 * the guest id and request token to the guest URL, calls GuestLoginService.Login and starts
 * GetPlayerInfoFrom itself. Because LoginWith is bypassed, the UID is set in UpdatePlayerModel
 * from GuestID, and no AppsFlyer user id is set here. The nickname is the server's user_uid, and
 * no avatar URL is assigned.
 */
namespace Assets.Scripts.Billiards.App.Commands.LoginCommands
{
    using Assets.Scripts.Billiards.App.Analytics.Helper;
    using Assets.Scripts.Billiards.App.Analytics.Signals;
    using Assets.Scripts.Billiards.App.Models;
    using Assets.Scripts.Billiards.App.Services.LoginService;
    using Assets.Scripts.Common.Helpers;

    using UnityEngine;

    public class SgsLoginViaGuestCommand : SgsLoginCommand
    {
        [Inject]
        public GuestModeModel GuestModeModel { get; set; }

        [Inject]
        public GuestLoginService GuestLoginService { get; set; }

        [Inject]
        public LoginStatusSignal LoginStatusSignal { get; set; }

        protected override ILoginService LoginService
        {
            get
            {
                return this.GuestLoginService;
            }
        }

        protected override WWWForm GetPOSTData()
        {
            var form = new WWWForm();
            form.AddField("guest_id", this.GuestModeModel.GuestID);
            // GetRequestToken is called each time the form is built.
            form.AddField("request_token", this.GuestModeModel.GetRequestToken());
            return form;
        }

        protected override void Login()
        {
            this.LoginStatusSignal.Dispatch(LoginStatuses.Attempt, LoginProviders.GUEST.ToString());

            string url = WebAddress.UrlWithProvider(LoginTypes.GUEST);
            WWWForm form = this.GetPOSTData();
            // The form is never null here, so the request is always a POST.
            var www = new WWW(url, form);
            this.GuestLoginService.Login();
            // This goes straight to the shared response handling, so maintenance checks and server
            // connection behave as for the other providers.
            this.RoutineRunner.StartCoroutine(this.GetPlayerInfoFrom(www));
        }

        protected override string GetProviderSpecificURL()
        {
            return WebAddress.UrlWithProvider(LoginTypes.GUEST);
        }

        protected override void UpdatePlayerModel(int userId, JSON data)
        {
            this.PlayerGamestateModel.PlayerSocialModel.UID = this.GuestModeModel.GuestID;
            this.PlayerGamestateModel.PlayerSocialModel.ID = userId;
            this.PlayerGamestateModel.PlayerSocialModel.Nickname = data.GetField("user_uid").str;
            this.PlayerGamestateModel.PlayerSocialModel.Country = JSONUtils.TryGetField(data, "country");
        }

        protected override void UpdateSocialInfoInLogic()
        {
            string nickname = this.PlayerGamestateModel.PlayerSocialModel.Nickname;
            string country = this.PlayerGamestateModel.PlayerSocialModel.Country;
            // Nothing in this command assigns AvatarURL, so this passes whatever value the model
            // already holds.
            string avatarDATA = this.PlayerGamestateModel.PlayerSocialModel.AvatarURL;
            string uid = this.PlayerGamestateModel.PlayerSocialModel.UID;
            this.PlayerService.SetSocialInfo(nickname, avatarDATA, country, uid);
        }
    }
}
