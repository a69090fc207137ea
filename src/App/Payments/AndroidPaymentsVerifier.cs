using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using UnityEngine;
using System.Collections;
using UnityEngine.Purchasing;

namespace Assets.Scripts.Billiards.App.Payments
{
    // The signed receipt must be verified with google play to ensure that neither the response or the request was modified by a malicious entity.
    // Since the keys required for verification must be stored on the device, this verification is easy to compromise.
    // To overcome this, we recommend verifying using a server controlled by a developer where the keys can securely be stored.
    public class AndroidPaymentsVerifier : IPaymentVerifier
    {
        [Inject]
        public ICoroutineRunner CoroutineRunner { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        public void Initialize(IStoreController controller, IExtensionProvider extensions)
        {
            // No initialization required for unity
        }

        public bool Verify(
            IStoreController controller,
            Product product)
        {
            // Verify the purchase with the server
            CoroutineRunner.StartCoroutine(PerformVerification(controller, product));

            // We want to confirm the purchase later on in this script when the server responds
            return false;
        }

        private string PaymentVerificationUrl { get { return "https://payments.example/mobile/google/billiards/"; } }

        IEnumerator PerformVerification(IStoreController controller, Product product)
        {
            // More detailed information on the structure of the receipt can be found here:
            // https://developer.android.com/google/play/billing/billing_reference.html#getBuyIntent

            // A common way to verify a google play receipt is to check against a known signature on the
            // server. An in-depth guide on this method can be found here:
            // https://developers.google.com/android-publisher/authorization
            WWWForm formData = prepareFormData(product);
            WWW www = new WWW(PaymentVerificationUrl, formData);
            yield return www;
            handleWebResponse(controller, product, www);
        }

        private WWWForm prepareFormData(Product product)
        {
            WWWForm formData = new WWWForm();
            JSONObject googleStoreResponse = new JSONObject(product.receipt);
            JSONObject googleStorePayload = new JSONObject(googleStoreResponse["Payload"].str);
            var response = googleStorePayload["json"].str;
            var signature = googleStorePayload["signature"].str;
            formData.AddField("data", response);
            formData.AddField("signature", signature);
            return formData;
        }

        private void handleWebResponse(IStoreController controller, Product product, WWW www)
        {
            if (string.IsNullOrEmpty(www.error))
            {
                Debug.Log("verifier response Success: " + www.text);
                JSONObject obj = new JSONObject(www.text);
                var status = obj["status"].str;
                if (status == "OK")
                {
                    Debug.Log("Confirmed");
                    controller.ConfirmPendingPurchase(product);
                }
            }
            else
            {
                Debug.Log("verifier response Failure: " + www.error);
            }
        }
    }
}
