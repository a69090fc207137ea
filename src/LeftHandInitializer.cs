/*
 * Before spawning, sets the sibling spawner's prefab: the left-hand variant when the left-hand
 * setting is on, otherwise the right-hand one.
 */
using Assets.Scripts.Billiards.Modules.Settings;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

public class LeftHandInitializer : StrangeBehaviour, IBeforSpawner
{
	[SerializeField]
	private GameObject Right;
	[SerializeField]
	private GameObject Left;

	[Inject]
	public SettingsModel SettingsModel { get; set; }

	public void Apply ()
	{
		if (SettingsModel.LeftHand.Value)
			GetComponent<ISpawn> ().PrefabToInstantiate = Left;
		else
			GetComponent<ISpawn> ().PrefabToInstantiate = Right;
	}
}
