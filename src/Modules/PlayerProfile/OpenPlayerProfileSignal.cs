/*
 * Strange signal carrying an int user ID and a PROFIL_TAB_TYPE, the same pair of types that
 * OpenPlayerProfileCommand takes as UserID and Card.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers;
using strange.extensions.signal.impl;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile
{
    public class OpenPlayerProfileSignal : Signal<int, PROFIL_TAB_TYPE>{}
}
