/*
 * Sets up the ticket strip on Start. Each ticket slot's content gets its list position as the day.
 * The strip's box collider width is sized to the screen ratio. Input stays disabled until the zoom
 * animation finishes and is disabled again when the tickets are hidden.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.DailyBonus.Animations;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.DailyBonus
{
	public class DailyBonusTicketsController : StrangeBehaviour
	{
		[SerializeField]
		private float colliderXNarrow;
	
		[SerializeField]
		private float colliderXWide;
	
		private DailyBonusInputController inputController;
		private BoxCollider2D boxCollider;

		[Inject]
		public DailyBonusZoomAnimationFinishedSignal DailyBonusZoomAnimationFinishedSignal { get; set; }

		[Inject]
		public ScreenDataModel ScreenDataModel { get; set; }

		[Inject]
		public HideDailyBonusTicketsSignal HideDailyBonusTicketsSignal { get; set; }


		protected override void Start()
		{
			base.Start();
			DailyBonusZoomAnimationFinishedSignal.AddListener(OnDailyBonusTicketsZoomFinished);
			HideDailyBonusTicketsSignal.AddListener(OnHideDailyBonus);
			SetupInputController();
			SetupBoxCollider();

			DailyBonusTicketsList ticketsList = GetComponent<DailyBonusTicketsList>();
			// List position is the day index: the slot at position 0 shows day 0, and so on.
			for (int i = 0; i < ticketsList.Tickets.Count; i++)
			{
				// Each slot's GetContent.Content holds the ticket, glow and rosette components,
				// and all three get the same index.
				DailyBonusTicketController ticketController = ticketsList.Tickets[i].GetComponent<GetContent>().Content.GetComponent<DailyBonusTicketController>();
				DailyBonusTicketGlowAnimation ticketGlowAnimation = ticketsList.Tickets[i].GetComponent<GetContent>().Content.GetComponent<DailyBonusTicketGlowAnimation>();
				DailyBonusTicketRosetteController rosetteController = ticketsList.Tickets[i].GetComponent<GetContent>().Content.GetComponent<DailyBonusTicketRosetteController>();
				ticketController.Setup(i);
				ticketGlowAnimation.Setup(i);
				rosetteController.Setup(i);
			}
		}


		protected override void OnDestroy()
		{
			base.OnDestroy();
			if (DailyBonusZoomAnimationFinishedSignal != null)
			{
				DailyBonusZoomAnimationFinishedSignal.RemoveListener(OnDailyBonusTicketsZoomFinished);
			}

			if (HideDailyBonusTicketsSignal != null)
			{
				HideDailyBonusTicketsSignal.RemoveListener(OnHideDailyBonus);
			}
		}


		private void SetupInputController()
		{
			inputController = GetComponent<DailyBonusInputController>();
			// Input starts off; only the zoom-finished signal turns it on.
			inputController.IsEnabled = false;
		}


		private void SetupBoxCollider()
		{
			boxCollider = GetComponent<BoxCollider2D>();
			// Mathf.Lerp clamps its parameter to [0,1]. For example, narrow 4, wide 6 and
			// parameter 0.5 give a width of 5. The height is left unchanged.
			float f = Mathf.Lerp(colliderXNarrow, colliderXWide, ScreenDataModel.ScreenRatioLerpParameter);
			boxCollider.size = new Vector2(f, boxCollider.size.y);
		}


		private void OnDailyBonusTicketsZoomFinished()
		{
			inputController.IsEnabled = true;
		}


		private void OnHideDailyBonus()
		{
			inputController.IsEnabled = false;
		}
	}
}
