// Imported by Modules/Shop/Lobby/ShopLobbyMediator.cs and Modules/Shop/PowerUps/PowerUpHelpButton.cs, which use none of its types.
namespace Assets.Scripts.Billiards.Modules.BaseUI { }
