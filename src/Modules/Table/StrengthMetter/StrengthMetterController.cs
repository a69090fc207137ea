/*
 * Drives the shot-strength slider. It caps the slider at a limit line derived from the power shot
 * flag and the cue's power limit, and highlights each meter part once the slider passes its
 * threshold. It also turns the slider into cue force and dispatches the shot. StartAfterPool
 * subscribes to input, model and signal events and computes the part thresholds; OnReturnToPool
 * removes the same handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Model;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using DG.Tweening;
using Assets.Scripts.Billiards.Modules.Table.Controller;
using Assets.Table.StrengthMetter;

namespace Assets.Scripts.Billiards.Modules.Table.StrengthMetter
{
	internal class StrengthMetterController : StrangeBehaviour, IPoolableBehaviour
	{		
		private const float MAX_FORCE_NORMAL = 0.3f;
		private const float MAX_FORCE_EXTRA = 0.45f;
		private const float BASE_FORCE_LIMIT = 0.8f;

		[SerializeField] private Slider slider;
		[SerializeField] private Slider limitLine;

		[Inject]
		public CueModel CueModel{ get; set; }

		[Inject]
		public InputEnabledModel InputEnabledModel{ get; set; }

		[Inject]
		public MoveEndSignal MoveEnd{ get; set; }

		[Inject]
		public MakeShootSignal MakeShoot{ get; set; }

		[Inject]
		public PowerUpModel PowersUpModel{ get; set; }

		[Inject]
		public StrengthMetterModel StrengthMetterModel{ get; set; }

		[Inject]
		public StateInTable StateInTable{ get; set; }

		[Inject]
		public SimulationStopSignal simulationStopSignal{ get; set; }
	
		StrengthMetterPart[] strengthMetterParts;
		float[] valueActivateStrengthMetterParts;

		/// <summary>
		/// Fraction of a part's height the slider must reach within that part to light it; 0.5
		/// means its middle.
		/// </summary>
		float fill = 0.5f;

		public void StartAfterPool()
		{			
			InputEnabledModel.InputEnabled += TurnEnable;
			InputEnabledModel.InputDisabled += TurnDisable;
			MoveEnd.AddListener(OnMoveEnd);

			// Parts keep hierarchy order, and the thresholds use the same indices.
			strengthMetterParts = GetComponentsInChildren<StrengthMetterPart>();

			StrengthMetterModel.IsActive.ValueChanged += OnActiveChanged;
			CueModel.PowerLimitValue.ValueChanged += SetLimitLine;
			PowersUpModel.PowerShotActive.ValueChanged += OnPowerShotActive;
			simulationStopSignal.AddListener(OnSimulationStop);

			SetPartsSize();
			SetLimitLine();

			slider.interactable = false;
		}

		private void OnSimulationStop()
		{
			// Clears the used flag half a second later, ignoring time scale.
			DOVirtual.DelayedCall(0.5f, delegate
			{
				StrengthMetterModel.IsUsed.Value = false;
			}, true);
		}
		
		public void OnReturnToPool()
		{			
			InputEnabledModel.InputEnabled -= TurnEnable;
			InputEnabledModel.InputDisabled -= TurnDisable;
			StrengthMetterModel.IsActive.ValueChanged -= OnActiveChanged;
			CueModel.PowerLimitValue.ValueChanged -= SetLimitLine;
			PowersUpModel.PowerShotActive.ValueChanged -= OnPowerShotActive; 
			MoveEnd.RemoveListener(OnMoveEnd);
			simulationStopSignal.RemoveListener(OnSimulationStop);
		}

		public void SetLimitLine()
		{
			// A power shot lifts the limit to 1; otherwise it runs from 0.8 at power limit 0 to 1
			// at power limit 1, e.g. 0.5 gives 0.9.
			float newValue = PowersUpModel.PowerShotActive ? 1.0f : BASE_FORCE_LIMIT + (1.0f - BASE_FORCE_LIMIT) * CueModel.PowerLimitValue.Value;

			// The slider drops at once, while the line itself tweens over 0.1 seconds.
			if (newValue < slider.value)
			{
				slider.value = newValue;
			}

			DOTween.To(()=> limitLine.value, x=> limitLine.value = x, newValue, 0.1f).SetTarget(limitLine);
		}

		public void CurrentProgress()
		{	
			// The clamp runs before the threshold checks, so parts above the limit never light.
			if (slider.value >= limitLine.value)
			{
				slider.value = limitLine.value;
			}

			for (int i = 0; i < strengthMetterParts.Length; i++)
			{
				if (slider.value >=  valueActivateStrengthMetterParts[i])
				{
					strengthMetterParts[i].highlight();
				}
				else
				{
					strengthMetterParts[i].dehighlight();
				}
			}

			// Maximum force spans 0.3 to 0.45 with the power limit, and is 0.45 under a power
			// shot.
			float maxForce = PowersUpModel.PowerShotActive ? MAX_FORCE_EXTRA : MAX_FORCE_NORMAL + (MAX_FORCE_EXTRA - MAX_FORCE_NORMAL) * CueModel.PowerLimitValue.Value;
			if (StateInTable.TableState == TableEventType.INPUT_ENABLED)
			{
				// Force scales with the slider's share of the limit: slider 0.45 on a 0.9 line
				// with max 0.375 gives 0.1875.
				CueModel.Force.Value = slider.value / limitLine.value * maxForce;
			}
		}

		public void OnBeginDrag()
		{
			if (InputEnabledModel.IsEnabled)
			{
				StrengthMetterModel.IsUsed.Value = true;
			}
		}

		public void PerformShot()
		{
			if (InputEnabledModel.IsEnabled)
			{			
				// A zero slider releases without shooting and only clears the used flag.
				if (slider.value != 0)
				{
					MakeShoot.Dispatch();
				}
				else
				{
					StrengthMetterModel.IsUsed.Value = false;
				}
			}
		}

		private void OnPowerShotActive()
		{
			SetLimitLine();
		}

		private void OnActiveChanged()
		{
			slider.interactable = StrengthMetterModel.IsActive.Value;
		}

		private void TurnEnable(InputEnabledModel model)
		{
			slider.interactable = StrengthMetterModel.IsActive.Value;
		}

		private void TurnDisable(InputEnabledModel model)
		{
			slider.value = 0;
			slider.interactable = false;
		}

		private void OnMoveEnd()
		{
			DehighlightStrengthMetter();
		}

		private void SetPartsSize()
		{
			valueActivateStrengthMetterParts = new float[strengthMetterParts.Length];

			float cumulatedHeight = 0;
			for (int i = 0; i < valueActivateStrengthMetterParts.Length; i++)
			{
				cumulatedHeight += strengthMetterParts[i].height;
				// Each threshold is the part's bottom plus fill times its height. Example: heights
				// 10 and 30 give 5 and 25, which are divided by 40 to 0.125 and 0.625.
				valueActivateStrengthMetterParts[i] = cumulatedHeight - strengthMetterParts[i].height * (1 - fill);
			}

			for (int i = 0; i < valueActivateStrengthMetterParts.Length; i++)
			{
				valueActivateStrengthMetterParts[i] /= cumulatedHeight;
			}
		}

		private void DehighlightStrengthMetter()
		{
			for (int i = 0; i < strengthMetterParts.Length; i++)
			{
				strengthMetterParts[i].dehighlight();
			}
		}
	}
}
