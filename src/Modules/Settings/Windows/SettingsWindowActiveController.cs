/*
 * Marks the settings window as shown in the shared SettingsModel for as long as this object
 * exists: SettingsDisplayed is set true at start and false on destroy.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Settings.Windows
{
    public class SettingsWindowActiveController : StrangeBehaviour
    {
        [Inject]
        public SettingsModel SettingsModel { get; set; }

        protected override void Start()
        {
            base.Start();
            this.SettingsModel.SettingsDisplayed.Value = true;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.SettingsModel.SettingsDisplayed.Value = false;
        }
    }
}
