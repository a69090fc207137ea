/*
 * Friend entry that reuses PlayerSocialModel unchanged and adds no members.
 */
namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class FriendSocialModel : PlayerSocialModel
    {
        public FriendSocialModel() {}
    }
}
