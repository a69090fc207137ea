// Imported by Modules/Table/Commands/Multiplayer/GetOpponentPlayerProfileCommand.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.App.Services.Http { }
