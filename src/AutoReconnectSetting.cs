/*
 * Mirrors the injected auto-reconnect setting on a child Toggle in both directions. Start copies
 * the model value into the toggle and subscribes to changes, OnClick flips the toggle and writes
 * the result back to the model, and OnDestroy unsubscribes.
 */
using Assets.Scripts.Billiards.Modules.Settings;
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;

public class AutoReconnectSetting : StrangeBehaviour
{
    [Inject]
    public SettingsModel SettingsModel { get; set; }

    private Toggle toggle;

    protected override void Start()
    {
        toggle = GetComponentInChildren<Toggle>();
        toggle.isOn = SettingsModel.AutoReconnectEnabled.Value;
        SettingsModel.AutoReconnectEnabled.ValueChanged += onSettingChanged;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        SettingsModel.AutoReconnectEnabled.ValueChanged -= onSettingChanged;
    }

    void onSettingChanged()
    {
        toggle.isOn = SettingsModel.AutoReconnectEnabled.Value;
    }

    public void OnClick()
    {
        toggle.isOn = !toggle.isOn;
        // Writing the model can raise ValueChanged, whose handler only re-applies the value the
        // toggle already holds.
        SettingsModel.AutoReconnectEnabled.Value = toggle.isOn;
    }
}
