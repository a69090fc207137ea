/*
 * Holds the login flow shared by the provider commands. Execute records the provider as
 * LoginModel.AuthenticationProvider and calls the subclass Login. On success a subclass calls
 * LoginWith, which requests player data from the provider URL, by GET or by POST.
 * GetPlayerInfoFrom then either shows maintenance or parses the host, ports, ids and sid into
 * GamestateConnectionModel and calls Sgs.Connect. It also stores a callback in LoginModel, which
 * FirstGamestateLoadedCommand later invokes to push social info and dispatch LoginFlowFinished. A
 * network error marks the internet as unreachable and returns the app to the LOGOUT state.
 */
namespace Assets.Scripts.Billiards.App.Commands.LoginCommands
{
    using System.Collections;

    using Assets.Scripts.Billiards.App.Analytics.Helper;
    using Assets.Scripts.Billiards.App.Analytics.Signals;
    using Assets.Scripts.Billiards.App.Callbacks;
    using Assets.Scripts.Billiards.App.Helpers;
    using Assets.Scripts.Billiards.App.Logic.Models;
    using Assets.Scripts.Billiards.App.Models;
    using Assets.Scripts.Billiards.App.Models.PlayerModels;
    using Assets.Scripts.Billiards.App.Services;
    using Assets.Scripts.Billiards.App.Services.LoginService;
    using Assets.Scripts.Billiards.App.Services.Player;
    using Assets.Scripts.Billiards.App.Signals;
    using Assets.Scripts.Billiards.App.WindowManager;
    using Assets.Scripts.Billiards.Modules.Lobby;
    using Assets.Scripts.Billiards.Modules.Lobby.Models;
    using Assets.Scripts.Billiards.Modules.Shop.Services;
    using Assets.Scripts.Common.Helpers;

    using Facebook.Unity;

    using Soomla.Profile;

    using strange.extensions.command.impl;

    using UnityEngine;

    public abstract class SgsLoginCommand : Command
    {
        #region 'Injects'

        [Inject]
        public PaymentService paymentService { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public GamestateConnectionModel ConnectionModel { get; set; }

        [Inject]
        public IMessageHandler Sgs { get; set; }

        [Inject]
        public LoginFlowFinishedSignal LoginFlowFinished { get; set; }

        [Inject]
        public ICoroutineRunner RoutineRunner { get; set; }

        [Inject]
        public IPlayerService PlayerService { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        [Inject]
        public ParseSocialFriendsSignal ParseSocialFriendsSignal { get; set; }

        [Inject]
        public AutoLoginModel AutoLoginModel { get; set; }

        [Inject]
        public ConnectToInternetModel ConnectToInternetModel { get; set; }

        [Inject]
        public LoginModel LoginModel { get; set; }

        [Inject]
        public ShowMaintenanceSignal ShowMaintenanceSignal { get; set; }

        [Inject]
        public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

        [Inject]
        public AppsFlyerService AppsFlyerService { get; set; }

        [Inject]
        public ParseABTestSignal ParseABTestSignal { get; set; }

        #endregion

        /// <summary>
        /// Execute stores this in LoginModel, so SgsLogoutAndCleanupCommand later calls Logout on
        /// the same provider.
        /// </summary>
        protected abstract ILoginService LoginService { get; }

        public override void Execute()
        {
            this.LoginModel.AuthenticationProvider = this.LoginService;
            this.Login();
        }

        protected abstract void Login();

        /// <summary>
        /// A null result makes LoginWith send a GET, and a form makes it a POST.
        /// </summary>
        protected abstract WWWForm GetPOSTData();

        /// <summary>
        /// The UID is set here, before the request, so the subclass UpdateSocialInfoInLogic can
        /// later read it from the social model.
        /// </summary>
        protected void LoginWith(LoginSuccededData signalVO)
        {
            this.PlayerGamestateModel.PlayerSocialModel.UID = signalVO.UserId;
            AppsFlyerService.SetUserIDForAppsFlyer(signalVO.UserId);

            string url = this.CreateLoginURL(signalVO);
            // Only the provider part is logged, not the full URL with the access token.
            Debug.Log("PlayerDataURL = " + this.GetProviderSpecificURL());
            WWWForm form = this.GetPOSTData();
            WWW www = form == null ? new WWW(url) : new WWW(url, form);
            Debug.Log("Login from web successful");
            // GetPlayerInfoFrom carries the flow on once the response arrives.
            this.RoutineRunner.StartCoroutine(this.GetPlayerInfoFrom(www));
        }

        /// <summary>
        /// Fetches the friends list and dispatches the parsed JSON. A failure is only logged and
        /// does not stop the login.
        /// </summary>
        private void GetPlayerFriendsData()
        {
            string url = this.CreateGetFriendsURL();
            Debug.Log("FRIENDS URL = " + this.GetProviderSpecificURL());
            var www = new WWW(url);
            Debug.Log("Get player friends");
            this.RoutineRunner.StartCoroutine(this.GetPlayerFriendsFrom(www));
        }

        private IEnumerator GetPlayerFriendsFrom(WWW www)
        {
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                var friendsData = new JSON(www.text);
                Debug.Log(friendsData.Print());
                this.ParseSocialFriendsSignal.Dispatch(friendsData);
            }
            else
            {
                Debug.LogWarning(www.error);
            }
        }

        /// <summary>
        /// Used when the request fails and when the maintenance window closes. It clears both login
        /// flags, logs out of auto-login and moves the app FSM to LOGOUT.
        /// </summary>
        private void BackToLogin()
        {
            LoginModel.IsDurringLogin.Value = false;
            LoginModel.IsLoggedIn.Value = false;
            AutoLoginModel.Logout();
            AppStateModel.FSM.ChangeState(AppTransitions.LOGOUT);
        }

        /// <summary>
        /// Builds, for example,
        /// "&lt;provider&gt;?r=datafeed/allfriends/&amp;sid=abc&amp;access_token=xyz". The sid
        /// comes from ConnectionModel, so this only works after ConnectToServer has stored it.
        /// </summary>
        private string CreateGetFriendsURL()
        {
            string urlForProviderSpecificPart = this.GetProviderSpecificURL();
            string urlForCommonPart = "sid=" + this.ConnectionModel.sid;
            string urlForAuthentification = "access_token=" + AccessToken.CurrentAccessToken.TokenString;
            string fullUrlForLoginPlayer = urlForProviderSpecificPart + "?r=datafeed/allfriends/&" + urlForCommonPart + "&" + urlForAuthentification;
            Debug.Log(urlForProviderSpecificPart);
            return fullUrlForLoginPlayer;
        }

        protected abstract string GetProviderSpecificURL();

        /// <summary>
        /// Builds, for example, "&lt;provider&gt;?user_uid=42&amp;access_token=t".
        /// </summary>
        protected virtual string CreateLoginURL(LoginSuccededData signalVO)
        {
            string urlForProviderSpecificPart = this.GetProviderSpecificURL();
            string urlForPlayerIdentification = "user_uid=" + signalVO.UserId;
            string urlForAuthentification = "access_token=" + signalVO.AccessToken;
            string fullUrlForLoginPlayer = urlForProviderSpecificPart + "?" + urlForPlayerIdentification + "&" + urlForAuthentification;
            return fullUrlForLoginPlayer;
        }

        /// <summary>
        /// The guest command starts this coroutine directly, while the other providers start it
        /// through LoginWith. Any WWW error sends the user back to login.
        /// </summary>
        protected IEnumerator GetPlayerInfoFrom(WWW www)
        {
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                var data = new JSON(www.text);
                Debug.Log("GetPlayerInfoFROM WWW");
                this.CheckIsMaintenanceOrConnect(data);
            }
            else
            {
                Debug.LogWarning(www.error);
                this.ConnectToInternetModel.CanConnectToInternet.Value = false;
                BackToLogin();
            }
        }

        protected void CheckIsMaintenanceOrConnect(JSON data)
        {
            // A "gamesdown" reply shows the maintenance window. Closing it closes the top window
            // and returns to login, and the early return means no server connection is made.
            if (data.HasField("type") && data["type"].str == "gamesdown")
            {
                this.ShowMaintenanceSignal.Dispatch(data, () =>
                {
                    CloseTopWindowSignal.Dispatch();
                    BackToLogin();
                    });
                return;
            }

            this.ParseParametersAndToConnect(data);
        }

        /// <summary>
        /// user_id and group_id arrive as strings and go through int.Parse, which throws on
        /// non-numeric text.
        /// </summary>
        protected void ParseParametersAndToConnect(JSON data)
        {
            string host = data.GetField("host").str;
            string ports = data.GetField("port").str;
            int user_id = int.Parse(data.GetField("user_id").str);
            string sid = data.GetField("sid").str;
            int group_id = int.Parse(data.GetField("group_id").str);
            // affiliate_id may be a string or a number. A number is formatted with "F0", so 1234.0
            // becomes "1234".
            string affiliateId = data.GetField("affiliate_id").IsString
                                     ? data.GetField("affiliate_id").str
                                     : data.GetField("affiliate_id").n.ToString("F0");
            // use_count is read as a number and truncated by the cast, so 3.0 becomes 3.
            this.PlayerGamestateModel.PlayerGameplayModel.UseCount = (int)data.GetField("use_count").n;
            this.ConfigModel.AffiliateId = affiliateId;
            // The player model is filled before connecting, so the callback registered in
            // ConnectToServer finds the social fields already set.
            this.UpdatePlayerModel(user_id, data);

            // The analytics field is optional and is only forwarded when present.
            if (data.HasField("analytics"))
            {
                this.ParseABTestSignal.Dispatch(data.GetField("analytics").str);
            }

            Debug.Log("Connect to server: " + string.Format("{0} {1} {2} {3}", host, ports, user_id, group_id));
            this.ConnectToServer(host, ports, user_id, sid, group_id);
            // The friends fetch comes after ConnectToServer, because CreateGetFriendsURL reads the
            // sid that ConnectToServer stores.
            if ((LoginTypes)this.LoginModel.LoginType == LoginTypes.FACEBOOK)
            {
                this.GetPlayerFriendsData();
            }
        }

        private void ConnectToServer(string host, string ports, int user_id, string sid, int group_id)
        {
            // The callback is registered before Connect, so it is in place when the first
            // gamestate arrives.
            this.LoginModel.OnPlayerGamestateRetrievedHandler = this.OnPlayerGamestateRetrievedHandler;
            this.PlayerGamestateModel.PlayerSocialModel.ID = user_id;
            this.ConnectionModel.user_id = user_id;
            this.ConnectionModel.host = host;
            this.ConnectionModel.ports = ports;
            this.ConnectionModel.sid = sid;
            this.ConnectionModel.group_id = group_id;
            this.Sgs.Connect(
                this.ConnectionModel.host,
                this.ConnectionModel.ports,
                this.ConnectionModel.user_id,
                this.ConnectionModel.sid,
                this.ConnectionModel.group_id);
        }

        /// <summary>
        /// FirstGamestateLoadedCommand invokes this. It sends the social info to the player service
        /// first, then signals that the login flow has finished.
        /// </summary>
        private void OnPlayerGamestateRetrievedHandler()
        {
            this.UpdateSocialInfoInLogic();
            this.LoginFlowFinished.Dispatch();
        }

        protected abstract void UpdatePlayerModel(int userId, JSON data);

        protected abstract void UpdateSocialInfoInLogic();
    }
}
