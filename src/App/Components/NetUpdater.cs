/*
 * Pumps the injected message handler once per frame. Once its queue is drained, it copies the
 * simplified connection status into the model field that matches the handler's identity:
 * gamestate, table or cup service. On destroy it disconnects and then polls once more.
 */
using UnityEngine;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Logic.Models;
using Assets.Scripts.Billiards.App.Services;
using Gamedesire.JsonArray;
using Gamedesire.JsonObject;

namespace Assets.Scripts.Billiards.App.Components {
	public class NetUpdater : StrangeBehaviour {
		[Inject]
		public IMessageHandler Sgs { get; set; }
		[Inject]
		public LogicConnectionStatusModel LogicConnectionStatusModel { get; set; }

		protected override void Start () {
			base.Start ();
		}

		public void Update () {
			if (Sgs != null) {
				Sgs.PollMessages ();
			}

			// Status is written only when no messages remain, so it reflects every message handled
			// this frame; any other identity leaves the model unchanged.
			if (!Sgs.AreRemainingMessagesInQueue ()) {
				if (Sgs.Identity == SgsService.SgsIdentities.GamestateService) {
					LogicConnectionStatusModel.PlayerServiceConnectionStatus = Sgs.GetCurrentSimpleConnectionStatus ();
				} else if (Sgs.Identity == SgsService.SgsIdentities.TableService) {
					LogicConnectionStatusModel.TableServiceConnectionStatus = Sgs.GetCurrentSimpleConnectionStatus ();
				} else if (Sgs.Identity == SgsService.SgsIdentities.CupService) {
					LogicConnectionStatusModel.TournamentServiceConnectionStatus = Sgs.GetCurrentSimpleConnectionStatus ();
				}
			}
		}

		protected override void OnDestroy () {
            Sgs.Disconnect ();
            Sgs.PollMessages ();
            base.OnDestroy ();
		}
	}
}
