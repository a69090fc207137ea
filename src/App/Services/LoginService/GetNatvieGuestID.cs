/*
 * Wraps two native functions for a guest id, linked into the app through __Internal. They are
 * called only on the iPhone player; elsewhere the id is an empty string and deletion does nothing.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Services.LoginService
{
    public class GetNatvieGuestID
    {
        [DllImport("__Internal")]
        private static extern IntPtr _GetGuestID();

        [DllImport("__Internal")]
        private static extern void _DeleteGuest();

        public static string GetGuestID()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // Copies the returned native ANSI string into a managed string; a null pointer
                // gives null.
                return Marshal.PtrToStringAnsi(_GetGuestID());
            }
            return string.Empty;
        }

        public static void DeleteNativeGuest()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                _DeleteGuest();
            }
        }
    }
}
