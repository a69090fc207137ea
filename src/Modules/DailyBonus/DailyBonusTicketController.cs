/*
 * Builds and animates one daily bonus ticket for a given day index. Setup stores the day and puts
 * every child mesh renderer on sorting order 2. It then picks an elements factory from the day's
 * type in the model, injects it, and fills the sprites, texts and colors from it before fading
 * them all in. While set up, the ticket listens to the hide signal so it can fade out, and
 * returning to the pool detaches that listener.
 */
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using strange.extensions.injector.api;
using UnityEngine;
using Assets.Scripts.Billiards.App.Components;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Constants;

namespace Assets.Scripts.Billiards.Modules.DailyBonus
{
	public class DailyBonusTicketController : StrangeBehaviour, IPoolableBehaviour
	{

		[SerializeField]
		private SpriteRenderer ticketImage;

		[SerializeField]
		private SpriteRenderer rewardIcon;

		[SerializeField]
		private TextMesh title;

		[SerializeField]
		private TextMesh rewardValue;

		[SerializeField]
		private SpriteRenderer shine;

		[SerializeField]
		private TextureRepository textureRepository;

		private IDailyBonusTicketElementsFactory elementsFactory;

		/// <summary>
		/// Day index shown by this ticket: it indexes DailyBonusModel.DailyBonusDays, is compared
		/// with ActiveDay, and appears 1-based in the title.
		/// </summary>
		private int day;

		[Inject]
		public IInjector Injector { get; set; }

		[Inject]
		public DailyBonusModel DailyBonusModel { get; set; }

		[Inject]
		public HideDailyBonusTicketsSignal HideDailyBonusTicketsSignal { get; set; }

		public SpriteRenderer Shine { get { return shine; } }

		/// <summary>
		/// True only for the ticket whose day equals the model's ActiveDay; SetupShine uses it to
		/// decide whether the ticket gets a shine sprite.
		/// </summary>
		public bool IsActiveDay { get { return day == DailyBonusModel.ActiveDay; } }
	


		public void StartAfterPool() { }
		
		
		public void OnReturnToPool()
		{
			// Pairs with the AddListener at the end of Setup, so a pooled ticket reused for
			// another day does not keep a handler from its previous use.
			HideDailyBonusTicketsSignal.RemoveListener(HideElements);//elements should be hidden when bonus collected before end of animation
		}

		
		protected override void Start()
		{
			base.Start();
			// Every element starts fully transparent; the texts keep their RGB and only their
			// alpha is zeroed.
			ticketImage.color = new Color(1, 1, 1, 0);
			rewardIcon.color = new Color(1, 1, 1, 0);
			shine.color = new Color(1, 1, 1, 0);
			title.color = new Color(title.color.r, title.color.g, title.color.b, 0);
			rewardValue.color = new Color(rewardValue.color.r, rewardValue.color.g, rewardValue.color.b, 0);
		}


		public void Setup(int day)
		{
			this.day = day;

			SetMeshRenderersOrders();

			elementsFactory = GetElementsFactory(day);
			// The factory is created with new, so its injected members are filled here before any
			// Get call below reads them.
			Injector.Inject(elementsFactory, false);

			SetupTicketImage();
			SetupRewardIcon();
			SetupTitle();
			SetupReward();
			SetupShine();

			// The fade-in reads the text colors the Setup methods just applied, so the factory's
			// alpha values become the fade targets.
			ShowElements();
			HideDailyBonusTicketsSignal.AddListener(HideElements);
		}


		private void SetupTicketImage()
		{
			ticketImage.sprite = elementsFactory.GetTicketImage();
		}


		private void SetupRewardIcon()
		{
			rewardIcon.sprite = elementsFactory.GetRewardIcon();
		}


		private void SetupTitle()
		{
			//setup title
			VocabularyTextSetter vocabularyTextSetter = title.gameObject.GetComponent<VocabularyTextSetter>();
			// The title text gets a single parameter, the 1-based day number: day 0 shows "1".
			vocabularyTextSetter.Parameters = new List<string>
			{
				(day + 1).ToString()
			};
			title.color = elementsFactory.GetTitleFontColor();
		}


		private void SetupReward()
		{
			rewardValue.text = elementsFactory.GetRewardValue();
			rewardValue.color = elementsFactory.GetRewardFontColor();
		}


		private void SetupShine()
		{
			// Only the active day gets a shine sprite; other days get null, so their shine fade
			// has nothing to show.
			if(IsActiveDay)
			{
				shine.sprite = elementsFactory.GetShineImage();
			}
			else
			{
				shine.sprite = null;
			}
		}


		private IDailyBonusTicketElementsFactory GetElementsFactory(int day)
		{
			DailyBonusDayType type = DailyBonusModel.DailyBonusDays[day].Type;
			// Any type other than SPECIAL and MEGA, including NORMAL, falls through to the normal
			// factory.
			switch (type)
			{
				case DailyBonusDayType.SPECIAL:
					return new SpecialTicketElementsFactory(textureRepository, day);
				case DailyBonusDayType.MEGA:
					return new MegaTicketElementsFactory(textureRepository, day);
				default:
					return new NormalTicketElementsFactory(textureRepository, day);
			}
		}


		/// <summary>
		/// NGUI by default sets renderQueue of materials, which are higher than UI elements, so ticket is rendered
		/// above close button. To solve this problem we are manually setting sortingOrder(but still sortingOrder is
		/// lower than used in NGUI[3000])
		/// </summary>
		private void SetMeshRenderersOrders()
		{
			// GetComponentsInChildren also returns renderers on this GameObject itself, but by
			// default skips inactive children.
			MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
			foreach (MeshRenderer meshRenderer in meshRenderers)
			{
				//background has sortingOrder = 1
				meshRenderer.sortingOrder = 2;
			}
		}


		public void ShowElements()
		{
			// All five elements wait 0.4 s and then fade over 0.3 s, so they are fully shown at
			// 0.7 s.
			float animationSpawnDelay = .4f;
			float animationDuration = .3f;

			ticketImage.color = new Color(1, 1, 1, 0);
			ticketImage.DOFade(1f, animationDuration).SetDelay(animationSpawnDelay).SetTarget(this);

			rewardIcon.color = new Color(1, 1, 1, 0);
			rewardIcon.DOFade(1f, animationDuration).SetDelay(animationSpawnDelay).SetTarget(this);

			shine.color = new Color(1, 1, 1, 0);
			shine.DOFade(1f, animationDuration).SetDelay(animationSpawnDelay).SetTarget(this);


			// The sprites fade to full alpha, but the texts fade back to the alpha they held
			// before this call. A factory color with partial alpha is therefore kept, which is why
			// the alpha is read before it is zeroed.
			float titleEndAlpha = title.color.a;
			title.color = new Color(title.color.r, title.color.g, title.color.b, 0f);
			DOTween.ToAlpha(() => title.color, x => title.color = x, titleEndAlpha, animationDuration).SetDelay(animationSpawnDelay).SetTarget(this);

			float rewardValueEndAlpha = rewardValue.color.a;
			rewardValue.color = new Color(rewardValue.color.r, rewardValue.color.g, rewardValue.color.b, 0f);
			DOTween.ToAlpha(() => rewardValue.color, x => rewardValue.color = x, rewardValueEndAlpha, animationDuration).SetDelay(animationSpawnDelay).SetTarget(this);
		}


		private void HideElements()
		{
			float animationDuration = .3f;

			// The fade-out starts at once from the current alpha, with no delay, and lasts 0.3 s.
			ticketImage.DOFade(0f, animationDuration).SetTarget(this);
			rewardIcon.DOFade(0f, animationDuration).SetTarget(this);
			shine.DOFade(0f, animationDuration).SetTarget(this);
			DOTween.ToAlpha(() => title.color, x => title.color = x, 0f, animationDuration);
			DOTween.ToAlpha(() => rewardValue.color, x => rewardValue.color = x, 0f, animationDuration);
		}
	}
}
