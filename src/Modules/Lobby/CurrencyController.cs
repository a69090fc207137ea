/*
 * Shows either the gold or the galsaro icon, hiding the other at Start according to useGold.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby
{ 
    public class CurrencyController : StrangeBehaviour
    {
        [SerializeField] 
        private Image gold;
        [SerializeField] 
        private Image galsaro;

        [SerializeField] private bool useGold;

        /// <summary>
        /// Write-only; Start reads useGold once, so a value set after Start has run changes nothing
        /// on screen.
        /// </summary>
        public bool UseGold
        {
            set { useGold = value; }
        }

        protected override void Start()
        {
            base.Start();
            if (useGold == true)    
                galsaro.gameObject.SetActive(false);
            else    
                gold.gameObject.SetActive(false);
        }
    }
}
