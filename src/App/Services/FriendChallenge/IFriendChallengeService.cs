/*
 * Contract for the friend challenge handshake. It can invite a friend to a game type, then accept
 * or cancel a challenge identified by user ID and game type.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;

namespace Assets.Scripts.Billiards.App.Services.FriendChallenge
{
    public interface IFriendChallengeService
    {
        void SendInvitation(FriendSocialModel friendModel, GameTypes gameType);
        void SendChallengeAcceptation(int userID, GameTypes gameType);
        void SendChallengeCancelation(int userID, GameTypes gameType);
    }
}
