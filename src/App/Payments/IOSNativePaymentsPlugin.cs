/*
 * Wraps a native iOS call that finishes pending store transactions, calling it only when running
 * as an iPhone player.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Payments
{
    public static class IOSNativePaymentsPlugin
    {
        [DllImport("__Internal")]
        private static extern void _FinishAllTransactions();

        public static void FinishAllTransactions()
        {
            // The __Internal entry point is linked only into iOS builds, so other platforms skip
            // the call.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Debug.Log("Finishing Pending Transactions");
                _FinishAllTransactions();
            }
        }
    }
}
