/*
 * When it starts, sets the RawImage on the same object to the pool texture and pool material, both
 * assigned in the Inspector.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Settings.Windows
{
    public class SettingsWindowBlindsSwitcher : StrangeBehaviour
    {
        #region Field Declarations
        [SerializeField]
        private Texture snookerTexture, poolTexture;

        [SerializeField]
        private Material poolMaterial;
        #endregion Field Declarations

        #region Unity Methods

        protected override void Start()
        {
            base.Start();
            RawImage blindImage = GetComponent<RawImage>();

            blindImage.texture = poolTexture;
            blindImage.material = poolMaterial;
        }
        #endregion Unity Methods

    }
}
