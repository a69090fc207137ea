/*
 * Player social identity fields plus an observable logged-in flag that starts false.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class PlayerSocialModel
    {
        public PlayerSocialModel()
        {
            IsLoggedIn = new NotifiableValue<bool>(false);
        }

        public int ID { get; set; }
        public string UID { get; set; }
        /// <summary>
        /// PlayerGamestateModel.CleanUpModel sets this to null and zeroes Winnings.
        /// </summary>
        public string AvatarURL { get; set; }
        public string Nickname { get; set; }
        public Texture AvatarTexture { get; set; }
        public NotifiableValue<bool> IsLoggedIn { get; set; }
        public string Country { get; set; }

        /// <summary>
        /// Galsaro
        /// </summary>
        public long Winnings { get; set; }
    }
}
