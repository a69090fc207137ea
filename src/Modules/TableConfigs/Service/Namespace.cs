// Imported by Modules/Lobby/GameConfig/GameConfigData.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.Modules.TableConfigs.Service { }
