/*
 * On a click of the Button on the same object, opens the addresses in the URL list in order and
 * stops as soon as the app is paused, taken as a sign that an address has moved the user out of
 * the app.
 */
using Assets.Scripts.Common.Helpers;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Settings.Windows
{
    public class SettingsURLBehaviour : StrangeBehaviour
    {
        #region Field Declarations

        [SerializeField]
        private string[] URL, SnookerURL;

        bool isOutsideApp = false;

        #endregion Field Declarations

        #region Unity Methods

        protected override void Start()
        {
            base.Start();
            Button urlButton = GetComponent<Button>();
            if (urlButton != null)
            {
                urlButton.onClick.AddListener(onClickAction);
            }
        }

        protected override void OnDestroy()
        {
            Button urlButton = GetComponent<Button>();
            if (urlButton != null)
            {
                urlButton.onClick.RemoveListener(onClickAction);
            }
            base.OnDestroy();
        }

        #endregion Unity Methods

        #region Private Methods

        private void onClickAction()
        {
            // The flag is cleared on each click, so a pause from an earlier attempt does not end
            // this one early.
            isOutsideApp = false;

            StartCoroutine(RedirectToURL());
        }

        /// <summary>
        /// With two entries, if opening the first pauses the app the loop ends; if not, the second
        /// is opened after the wait. An empty list opens nothing.
        /// </summary>
        private IEnumerator RedirectToURL()
        {
            foreach (string sURL in URL)
            {
                Application.OpenURL(sURL);
                // Suspends until a later frame so the pause callback can set isOutsideApp before
                // the flag is checked.
                yield return new WaitForSeconds(0f);

                if (isOutsideApp)
                {
                    break;
                }
            }
        }

        private void OnApplicationPause()
        {
            isOutsideApp = true;
        }

        #endregion Private Methods
    }
}
