/*
 * Currency icon choice from CurrencyController plus a text label whose content the Value setter
 * writes directly.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby
{ 
    public class CurrencyValueController : CurrencyController
    {
        [SerializeField]
        private Text value;
        
        public string Value
        {
            set { this.value.text = value; }
        }
    }
}
