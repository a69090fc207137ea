/*
 * Verifies Unity IAP purchases; RootContext binds this interface to AndroidPaymentsVerifier.
 */
using UnityEngine.Purchasing;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public interface IPaymentVerifier
    {
        void Initialize(IStoreController controller, IExtensionProvider extensions);
        bool Verify(IStoreController controller, Product product);
    }
}
