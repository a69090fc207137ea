/*
 * Dialog element that instantiates the best-offer image panel prefab through the base Create path,
 * with no extra setup after instantiation.
 */
using Assets.Scripts.Billiards.Modules.Shop.Models;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager.Elements
{
    public class BestOfferImageDialogWindowElement : BaseDialogWindowElement
    {
        public BestOfferImageDialogWindowElement(ShopItemVO offer) { }

        protected override string PREFAB
        {
            get { return "Prefabs/Windows/BestOfferImagePanel"; }
        }
    }
}
