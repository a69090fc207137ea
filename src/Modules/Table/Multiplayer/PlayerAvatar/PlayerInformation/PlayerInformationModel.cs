/*
 * Holds one seat's display data as change-notifying values that the avatar, level and nickname
 * controllers subscribe to. The constructor creates every value, so subscribers can attach as soon
 * as the model exists. Nickname and Country start as empty strings. IsPlayer is a plain flag that
 * the selector sets to mark the local player's model.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation
{
    public class PlayerInformationModel
    {
        public PlayerInformationModel()
        {
            UserID = new NotifiableValue<int>();
            Avatar = new NotifiableValue<Texture>();
            TurnTimeLeft = new NotifiableValue<long>();
            Nickname = new NotifiableValue<string>(string.Empty);
            Country = new NotifiableValue<string>(string.Empty);
            Level = new NotifiableValue<int>();
            Xp = new NotifiableValue<int>();
        }

        public NotifiableValue<int> UserID { get; set; }

        public NotifiableValue<Texture> Avatar { get; set; }

        public NotifiableValue<long> TurnTimeLeft { get; set; }

        public NotifiableValue<string> Nickname { get; set; }

        public NotifiableValue<string> Country { get; set; }

        public NotifiableValue<int> Level { get; set; }

        public NotifiableValue<int> Xp { get; set; }

        public bool IsPlayer { get; set; }
    }
}
