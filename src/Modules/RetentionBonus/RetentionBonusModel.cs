/*
 * Holds the retention bonus schedule, type and count, and claims the bonus through BonusService
 * once the message handler reports a proxy connection. Before the service calls, Claimed
 * subscribers receive the bonus type and count. When not connected, Claim schedules itself again
 * after one second through DOTween, repeating until it is connected.
 */
using System;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using DG.Tweening;
using Gamedesire.SGS.Applogic;
namespace Assets.Scripts.Billiards.Modules.RetentionBonus
{
	public class RetentionBonusModel
	{
		[Inject] public BonusService BonusService { get; set; }
		[Inject] public IMessageHandler Sgs { get; set; }
		
		public event Action<string, int> Claimed;

		public void Claim()
		{
			var status = Sgs.GetCurrentSimpleConnectionStatus();

			if (status == SimpleConnectionStatuses.STATUS_CONNECTED_TO_PROXY)
			{
				if (Claimed != null)
				{
					Claimed(NextBonusType, NextBonusCount);
				}
				
				BonusService.ClaimRetentionBonus();
				BonusService.GetRetentionBonus();
			}
			else
			{
				DOVirtual.DelayedCall(1f, Claim);
			}
		}

		public bool CanClaim
		{
			get { return NextBonusWillBeAvaliableAt < DateTime.Now; }
		}
		
		public DateTime NextBonusWillBeAvaliableAt { get; set; }

		public string NextBonusType { get; set; }
		public int NextBonusCount { get; set; }

        public bool ClaimedFree { get; set; }
        
		public int SecondsTillNextBonus
		{
            // Negative once the availability time has passed; the int cast truncates the fraction
            // toward zero.
            get { return (int) NextBonusWillBeAvaliableAt.Subtract(DateTime.Now).TotalSeconds; }
        }
	}
}
