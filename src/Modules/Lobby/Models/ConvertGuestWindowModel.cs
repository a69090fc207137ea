/*
 * Decides when to prompt a guest to convert their account, in two contexts: after a purchase in
 * this session, and after at least five games played. Purchases are noticed through the two
 * buy-message signals hooked in Init. Whether each context's prompt was shown is kept in
 * PlayerPrefs, so it lasts across sessions, while the bought flag does not.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Models
{
    public class ConvertGuestWindowModel
    {
        private const int GAMES_BEFORE_PROMPT = 5;
        /// <summary>
        /// The context enum's name is appended to this prefix, giving keys such as
        /// CONVERT_GUEST_SHOWN_AFTER_BUY.
        /// </summary>
        private const string SHOWN_KEY_PREFIX = "CONVERT_GUEST_SHOWN_";

        private bool somethingBought;

        [Inject]
        public LoginModel LoginModel { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public OnBuyItemMessageSignal OnBuyItemMessageSignal { get; set; }

        [Inject]
        public OnBuyCueMessageSignal OnBuyCueMessageSignal { get; set; }

        [PostConstruct]
        public void Init()
        {
            OnBuyItemMessageSignal.AddListener(OnSomethingBought);
            OnBuyCueMessageSignal.AddListener(OnSomethingBought);
        }

        public bool ShouldShowAfterBuyPrompt
        {
            get { return IsGuest && somethingBought && !WasShownInContext(GuestConversionWindowContext.AFTER_BUY); }
        }

        public bool ShouldShowAfterGamesPrompt
        {
            get
            {
                return IsGuest && PlayerGamestateModel.PlayerGameplayModel.GamesPlayed >= GAMES_BEFORE_PROMPT
                    && !WasShownInContext(GuestConversionWindowContext.AFTER_GAMES);
            }
        }

        /// <summary>
        /// Passing false clears the mark, so that context's prompt can show again.
        /// </summary>
        public void SetShownInContext(bool shown, GuestConversionWindowContext context)
        {
            PlayerPrefs.SetInt(SHOWN_KEY_PREFIX + context, shown ? 1 : 0);
        }

        private bool WasShownInContext(GuestConversionWindowContext context)
        {
            // A key that was never written reads as 0, so its context counts as not shown.
            return PlayerPrefs.GetInt(SHOWN_KEY_PREFIX + context, 0) == 1;
        }

        private bool IsGuest
        {
            get { return LoginModel.LoginType.Value == LoginTypes.GUEST; }
        }

        private void OnSomethingBought(string response)
        {
            somethingBought = true;
        }
    }
}
