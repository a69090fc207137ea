// Imported by Modules/Rankings/Commands/PrepareFriendsRankingsCommand.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.App.Services.Friends { }
