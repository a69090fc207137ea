// Imported by App/Models/PlayerModels/PlayerFriendsModel.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.Modules.Friends { }
