/*
 * Spawns a radial wave effect under a ball about once a second while the ghost-ball model reports
 * that a move onto this ball is valid and no shot simulation is running. Start begins the loop,
 * and Play schedules its own next call before deciding whether to spawn, so the loop keeps running
 * through invalid moves and simulations. The simulation start and stop signals only flip a flag
 * that Play reads. OnDestroy kills the loop by its tween target.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.Modules.Tutorial;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
	public class PulsingBallHighlightController : StrangeBehaviour, IPoolableBehaviour
	{
		public GameObject BallObject;
		public BallModel BallModel;
		/// <summary>
		/// False from the start signal until the stop signal, so no waves spawn while balls are
		/// moving.
		/// </summary>
		private bool simulationStarted;

		[Inject]
		public IGhostBallWrong GhostBallWrongModel { get; set; }

		[Inject]
		public SimulationStartSignal SimulationStartSignal { get; set; }

		[Inject]
		public SimulationStopSignal SimulationEndedSignal { get; set; }

		protected override void Start() {
			base.Start();
			Play();
			simulationStarted = false;
			SimulationStartSignal.AddListener(OnSimulationStarted);
			SimulationEndedSignal.AddListener(OnSimulationEnded);
		}

		protected override void OnDestroy() {
			SimulationStartSignal.RemoveListener(OnSimulationStarted);
			SimulationEndedSignal.RemoveListener(OnSimulationEnded);
			DOTween.Kill(this);
			base.OnDestroy();
		}

		private void OnSimulationStarted() {
			simulationStarted = true;
		}

		private void OnSimulationEnded() {
			simulationStarted = false;
		}

		private void Play()
		{
			// Rescheduling first keeps the loop alive even when nothing spawns. The true argument
			// makes the delay ignore time scale, and SetTarget(this) is what lets
			// DOTween.Kill(this) in OnDestroy stop the chain.
			DOVirtual.DelayedCall(1f, Play, true).SetTarget(this);

			if (GhostBallWrongModel.IsMoveValid(BallModel.Id) && !simulationStarted)
			{
				GameObject go = Instantiate(Resources.Load<GameObject>("Prefabs/Table/Tutorial/RadialWave"));
				go.transform.SetParent(
					BallObject.transform.parent);
				// The wave sits beside the ball under the same parent and copies its local x and
				// y. Only its depth is forced to -1.
				Vector3 pos = BallObject.transform.localPosition;
				pos.z = -1f;
				go.transform.localPosition = pos;
				var radialWave = go.GetComponent<RadialWave>();
				radialWave.EndScale = 0.3f;

			}
		}

		public void StartAfterPool() {
		}

		/// <summary>
		/// Returning to the pool destroys the object instead of keeping it for reuse.
		/// </summary>
		public void OnReturnToPool() {
			Destroy(gameObject);
		}
	}
}
