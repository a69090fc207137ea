// Imported by Modules/Lobby/ErrorWindow/ErrorWindowView.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.Modules.Services.SgsSingleton { }
