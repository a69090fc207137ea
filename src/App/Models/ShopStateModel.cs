/*
 * Tracks which shop is shown as a history stack with LOBBY at the bottom, and announces selections
 * and back navigation through an injected signal.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Common.StateMachine;

namespace Assets.Scripts.Billiards.App.Models
{
    public class ShopStateModel
    {
        private FixedBottomStack<ShopType> shopsStack = new FixedBottomStack<ShopType>(ShopType.LOBBY);
        
        [Inject]
        public ShopStateChangedSignal shopStateChangedSignal { get; set; }

        /// <summary>
        /// Pushes without dispatching the signal, unlike SelectShop.
        /// </summary>
        public void SetShopState(ShopType shop)
        {
            shopsStack.Push(shop);
        }

        public ShopType GetShopState()
        {
            return shopsStack.Peek();
        }

        //Select shop and notify about the change
        public void SelectShop(ShopType shop)
        {
            shopsStack.Push(shop);
            shopStateChangedSignal.Dispatch(shop);
        }

        //Disable active shop, and set back as selected
        public void GoBack()
        {
            // Pops the current shop, then dispatches the shop that is now on top.
            shopsStack.Pop();

            var shop = shopsStack.Peek();
            shopStateChangedSignal.Dispatch(shop);
        }

        public void ClearShopHistory()
        {
            // Clears the history without dispatching any signal.
            shopsStack.Clear();
        }
    }
}
