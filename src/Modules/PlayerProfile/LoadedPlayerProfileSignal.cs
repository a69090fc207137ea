/*
 * Strange signal that delivers a loaded PlayerProfileModel to its listeners.
 */
using Assets.Scripts.Billiards.App.Models;
using strange.extensions.signal.impl;
using Assets.Scripts.Billiards.App.Models.PlayerModels;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile
{
    public class LoadedPlayerProfileSignal : Signal<PlayerProfileModel>{}
}
