/*
 * Keeps a persistent guest identity in PlayerPrefs and derives a request token from it. The id is
 * created on first read and reused until RemoveGuest deletes both the stored copy and the native
 * one. The next read after that creates a fresh id.
 */
using System.Security.Cryptography;
using System.Text;
using Assets.Scripts.Billiards.App.Services.LoginService;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models
{
    public class GuestModeModel
    {
        /// <summary>
        /// The model holds no other state, so every instance reads the same PlayerPrefs entry.
        /// </summary>
        private const string GUEST_ID_KEY = "GuestID";

        public string GuestID
        {
            get
            {
                // This branch runs on first read only. The native guest id is used when present,
                // and the device identifier is the fallback when it is null or empty; Save writes
                // the value to disk at once.
                if (!PlayerPrefs.HasKey(GUEST_ID_KEY))
                {
                    string nativeId = GetNatvieGuestID.GetGuestID();
                    PlayerPrefs.SetString(GUEST_ID_KEY, string.IsNullOrEmpty(nativeId) ? SystemInfo.deviceUniqueIdentifier : nativeId);
                    PlayerPrefs.Save();
                }
                return PlayerPrefs.GetString(GUEST_ID_KEY);
            }
        }

        /// <summary>
        /// Returns the MD5 of the UTF-8 id as 32 lowercase hex characters. Each byte is padded to
        /// two digits by "x2", so byte 10 becomes "0a". Reading GuestID here may create the id
        /// first.
        /// </summary>
        public string GetRequestToken()
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(GuestID));
                var token = new StringBuilder();
                foreach (var b in hash)
                {
                    token.Append(b.ToString("x2"));
                }
                return token.ToString();
            }
        }

        public void RemoveGuest()
        {
            PlayerPrefs.DeleteKey(GUEST_ID_KEY);
            PlayerPrefs.Save();
            GetNatvieGuestID.DeleteNativeGuest();
        }
    }
}
