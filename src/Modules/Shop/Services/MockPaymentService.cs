/*
 * Grants an item by sending one text command over a new TCP connection. MakePayment reads the
 * connection model's host and the player's ID, connects on PORT, sends the command built by
 * PrepareMessage and then closes the connection.
 */
using System;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Logic.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.Services
{
    public class MockPaymentService : PaymentService
    {
        private const int PORT = 17100;
        private const int PAYMENT_ID = 2957;

        [Inject]
        public ITcpClientService TcpClientService { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public GamestateConnectionModel ConnectionModel { get; set; }

        private string host;
        private int userId;

        public override void MakePayment(ShopItemVO item, PurchasePlaces purchasePlace)
        {
            InitData();

            TcpClientService.Connect(host, PORT);
            // Convert.ToInt32 throws OverflowException for a uint Quantity above int.MaxValue.
            TcpClientService.SendMessage(PrepareMessage(1, userId, item.Id, item.ItemInGame, Convert.ToInt32(item.Quantity), PAYMENT_ID, purchasePlace));
            TcpClientService.CloseConnection();
        }

        private string PrepareMessage(int group, int gamestateId, string id, string item, int quantity, int paymentId, PurchasePlaces purchasePlace)
        {
            // The id is written into the JSON without surrounding quotes, so any double quotes are
            // removed first.
            id = id.Replace("\"", string.Empty);

            if (item == CurrencyType.GALSARO) {
				// This is integer division, so a galsaro quantity of 500 is sent as 50 and 15 is
				// sent as 1.
				quantity /= 10;
			}

			// purchasePlace is lower-cased, so an enum value named Shop would be sent as "shop".
			var message = "logic message group="+group+" gamestate_id="+gamestateId+" command=payments/add_item params={\"id\":"+id+",\"item\":\""+item+"\",\"quantity\":"+quantity+",\"paymentid\":"+paymentId+",\"client_data\":{\"purchase_place\":\"" + purchasePlace.ToString().ToLower() + "\"}}";

			return message;
		}

        private void InitData()
        {
            host = ConnectionModel.host;
            userId = PlayerGamestateModel.PlayerSocialModel.ID;
        }

    }
}
