/*
 * Verifies App Store purchases through a remote server before confirming them. Verify reads the
 * Payload string from the product's receipt JSON, wraps it in IOSPaymentData and starts a
 * coroutine. The coroutine posts that receipt and the player's ID as a form to the verification
 * URL. It then reads the JSON reply and confirms the pending purchase on the controller only when
 * the status is "OK". Verify itself returns false, so the purchase stays pending until that reply
 * arrives.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using UnityEngine;
using System.Collections;
using UnityEngine.Purchasing;

namespace Assets.Scripts.Billiards.App.Payments
{
    public class IOSPaymentData
    {
        public IOSPaymentData(string Receipt)
        {
            this.Receipt = Receipt;
        }

        public string Receipt { get; private set; }
    }

    public class IOSPaymentsVerifier : IPaymentVerifier
    {
        private string PaymentVerificationUrl
        {
            get
            {
                return "https://payments.example/mobile/ios/billiards/";
            }
        }

        [Inject]
        public ICoroutineRunner CoroutineRunner { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        public string Receipt { get; set; }

        public void Initialize(IStoreController controller, IExtensionProvider extensions)
        {
            // No initialization needed
        }

        public bool Verify(
            IStoreController controller,
            Product product)
        {
            string receipt = product.receipt;
            JSONObject googleStoreResponse = new JSONObject(receipt);

            // Only the Payload field of the receipt JSON goes to the server, not the whole receipt
            // wrapper.
            IOSPaymentData paymentData = new IOSPaymentData(googleStoreResponse["Payload"].str);
            CoroutineRunner.StartCoroutine(PerformVerification(paymentData, controller, product));

            // The purchase is confirmed later on in this script when the server responds
            return false;
        }

        private WWWForm GetVerifierPayload(IOSPaymentData data)
        {
            WWWForm wwwForm = new WWWForm();
            wwwForm.AddField("receiptdata", data.Receipt);

            // pid is read from the player model when the form is built, so the injected model must
            // already hold the player's social ID.
            wwwForm.AddField("pid", PlayerGamestateModel.PlayerGamestate.PlayerSocialModel.ID.ToString());
            return wwwForm;
        }


        /// <summary>
        /// Passes a null controller and product, so a good reply is logged but no purchase is
        /// confirmed.
        /// </summary>
        IEnumerator PerformVerification(IOSPaymentData paymentData)
        {
            return PerformVerification(paymentData, null, null);
        }

        private IEnumerator PerformVerification(IOSPaymentData paymentData, IStoreController controller, Product product)
        {
            WWWForm wwwForm = GetVerifierPayload(paymentData);
            WWW www = new WWW(PaymentVerificationUrl, wwwForm);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                Debug.Log("Verification Response: " + www.text);
                JSONObject obj = new JSONObject(www.text);
                JSONObject status = obj["status"];
                // Any status other than "OK" leaves the purchase pending. "FAIL" only adds a log
                // line.
                if (status.str == "OK")
                {
                    Debug.Log("Verification Confirmed");
                    // The null check lets the overload without a controller reuse this path.
                    if (controller != null && product != null)
                        controller.ConfirmPendingPurchase(product);
                }
                else if (status.str == "FAIL")
                    Debug.Log("Verification Failed");
            }
            else
            {
                // On a transport error nothing is confirmed, and the purchase remains pending in
                // the store.
                Debug.Log("Verification Call Failed with Error: " + www.error);
            }
        }
    }
}
