/*
 * Opens the profile tab for the user id stored on it when clicked. RankingPositionView writes that
 * id before each avatar load and also checks it to drop stale avatar results.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.Modules.PlayerProfile;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Billiards.Modules.Rankings.View
{
    public class RankingPlayerAvatarButton : StrangeBehaviour
    {
        [Inject]
        public OpenPlayerProfileSignal OpenPlayerProfileSignal { set; get; }

        public int UserId
        {
            set;
            get;
        }

        public void OnClick()
        {
            // Uses whatever UserId was last assigned, which is 0 if none was ever set.
            OpenPlayerProfileSignal.Dispatch(UserId, PROFIL_TAB_TYPE.Profile);
        }
    }
}
