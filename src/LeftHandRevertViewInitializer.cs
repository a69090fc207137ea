/*
 * Before spawning, mirrors this object horizontally by negating its local X scale when the
 * left-hand setting is on. A second call with the setting on flips it back.
 */
using Assets.Scripts.Billiards.Modules.Settings;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

public class LeftHandRevertViewInitializer : StrangeBehaviour, IBeforSpawner
{
	[Inject]
	public SettingsModel SettingsModel { get; set; }

	public void Apply ()
	{
		if (SettingsModel.LeftHand.Value)
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
	}
}
