/*
 * Winner window for a cup that plays a coin particle effect once it starts.
 */
namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Controllers
{
    using DG.Tweening;
    using UnityEngine;
    using Assets.Scripts.Common.Helpers;
    using UnityEngine.UI;
    using Assets.Scripts.Billiards.Modules.Preloader;
    using Assets.Scripts.Billiards.App.WindowManager.Controllers;
    using Assets.Scripts.Billiards.App.Signals;
    using Assets.Scripts.Billiards.Modules.Table.Model;
    using Assets.Scripts.Billiards.App.Analytics.Helper;
    using Assets.Scripts.Billiards.Modules.Lobby.Cup;
    using Assets.Scripts.Billiards.App.Models;

    public class CupWinnerScreenController : WindowController
    {
        [SerializeField] private GetContent Content;

        protected override void Start()
        {
            base.Start();
            PlayCoinsParticles();
        }

        /// <summary>
        /// Overridden with an empty body, so deactivating this window does none of the base class's
        /// deactivation work.
        /// </summary>
        public override void Deactivate()
        {
            //Do nothing
        }

        private void PlayCoinsParticles()
        {
            // The particle system sits on the object wrapped by Content and is played once, from
            // Start.
            Content.Content.GetComponent<ParticleSystem>().Play();
        }
    }
}
