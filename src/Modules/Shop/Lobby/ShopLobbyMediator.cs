/*
 * Connects the lobby view's shop buttons to the app-wide ShopSelectedSignal. OnRegister subscribes
 * to every button's clickSignal, and each click's ShopType is re-dispatched as a shop selection.
 * OnRemove takes the same handler off each button, so the buttons keep no reference to a removed
 * mediator.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Billiards.Modules.BaseUI;
using Assets.Scripts.Billiards.Modules.Shop.BaseShop;

namespace Assets.Scripts.Billiards.Modules.Shop.Lobby
{
	public class ShopLobbyMediator : Mediator
	{
	    [Inject]
		public ShopLobby view { get; set; }

	    [Inject]
	    public ShopSelectedSignal shopSelected { get; set; }

	    public override void OnRegister ()
		{
            RegisterButtonSignalsListeners();
	    }

		public override void OnRemove ()
		{
            UnregisterButtonSignalsListeners();
		}

	    /// <summary>
	    /// Unity calls this once before the first frame update, and it only asks the view to show
	    /// its special offers.
	    /// </summary>
	    public void Start() {
	        view.ShowSpecialOffers();
	    }

		public void OnButtonClicked(ShopType shop)
		{
            shopSelected.Dispatch(shop);
		}

        private void RegisterButtonSignalsListeners()
        {
            foreach (var keyValuePair in view.buttons)
            {
                keyValuePair.Value.clickSignal.AddListener(OnButtonClicked);
            }
        }

        private void UnregisterButtonSignalsListeners()
        {
            foreach (var keyValuePair in view.buttons)
            {
                keyValuePair.Value.clickSignal.RemoveListener(OnButtonClicked);
            }
        }
	}
}
