/*
 * Builds and maintains the shop's vertical, scrollable list of cue cards. OnInitialDataPrepared
 * picks a card pool by screen width, resets the card dictionary, lays out the cards and sizes the
 * list's collider. OnDataUpdate repeats the layout and collider steps for new data. Cards are
 * created lazily per item id and stacked downward at a fixed step taken from the first card;
 * SelectCue switches their status. Table input signals toggle the attached SpriteInputHandler, and
 * OnDestroy returns the cards to the pool.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Shop.BaseShop;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Shop.ValueObjects;
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.CueShop {
	public class CueShopList : ItemsList<ShopCueItemVO> {

		[SerializeField] private GameObject cueBaseCard;
		[SerializeField] private CameraTypes CameraType;
		[SerializeField] private float spacing = 1f;

		public event Action ElementsInitialized;

		private Pool cuesPool;
		/// <summary>
		/// Negative means not yet measured; the first created card sets it to its collider height
		/// plus spacing, and it is not recomputed afterwards.
		/// </summary>
		private float elementHeight = -1;

		public Dictionary<string, SpriteCueCard> CueCards;
		private SpriteInputHandler SpriteInputHandler;

		[Inject] public IInjector Injector { get; set; }
		[Inject] public DisableTableInputSignal DisableInputSignal { get; set; }
		[Inject] public EnableTableInputSignal EnableInputSignal { get; set; }

		private bool isDragging;

		public bool IsDragging {
			get {
				return isDragging;
			}
		}

		private Bounds bounds;

		public Bounds Bounds {
			get {
				return bounds;
			}
		}

		private Camera internalCamera;

		public Camera Camera {
			get {
				return internalCamera;
			}
		}

		protected override void Awake() {
			base.Awake();
			internalCamera = GameObject.Find(CameraType.GetName()).GetComponent<Camera>();
			SpriteInputHandler = GetComponent<SpriteInputHandler>();
		}

		/// <summary>
		/// Runs after injection, so both signals are set when the listeners are added.
		/// </summary>
		[PostConstruct]
		public void BindListeners() {
			EnableInputSignal.AddListener(ActiveInput);
			DisableInputSignal.AddListener(DeactiveInput);
		}

		protected override void OnDestroy() {
			// Card statuses go back to BUY and the cards return to the pool before listeners are
			// detached; the null checks cover signals that were never injected.
			ResetCueShopItem();

			if (EnableInputSignal != null) {
				EnableInputSignal.RemoveListener(ActiveInput);
			}

			if (DisableInputSignal != null) {
				DisableInputSignal.RemoveListener(DeactiveInput);
			}

			base.OnDestroy();
		}

		private void ActiveInput() {
			SpriteInputHandler.SetInputEnabledOn(true);
		}

		private void DeactiveInput() {
			SpriteInputHandler.SetInputEnabledOn(false);
		}

		private void ResetCueShopItem() {
			foreach(var cueCard in CueCards) {
				cueCard.Value.CueItemVO.CueItemStatus = CueItemStatus.BUY;
				cuesPool.ReturnPooledObject(cueCard.Value.gameObject);
			}
		}

		public override void OnInitialDataPrepared(List<ShopCueItemVO> items) {
			transform.localPosition = new Vector3(0, 0, transform.localPosition.z);

			// Narrow screens draw cards from the narrow prefab's pool; every other classification
			// uses the wide one.
			if(ScreenDataModel.ScreenWidthClassification == ScreenWidthClassification.NARROW) {
				cuesPool = GlobalPool.GetPool(ItemPrefabNarrow);
			}else {
				cuesPool = GlobalPool.GetPool(ItemPrefabWide);
			}
			CueCards = new Dictionary<string, SpriteCueCard>();

			this.items.Clear();

			// Setup runs before the cards are laid out, and Rescale runs after the list collider
			// is sized.
			GetComponent<VerticalSpriteShopItemScaler>().Setup();

			UpdateItemsPositions(items);
			SetupListCollider();
			GetComponent<VerticalSpriteShopItemScaler>().Rescale();

			if(ElementsInitialized != null) {
				ElementsInitialized();
			}
		}

		public override void OnDataUpdate(List<ShopCueItemVO> updatedItems) {
			base.OnDataUpdate(updatedItems);
			UpdateItemsPositions(updatedItems);
			SetupListCollider();
		}

		/// <summary>
		/// Places items in list order. An unseen id first gets a new card, then index i sits at y =
		/// -i * elementHeight, so a height of 3 puts index 2 at -6. Backgrounds alternate, starting
		/// with odd for index 0.
		/// </summary>
		private void UpdateItemsPositions(List<ShopCueItemVO> updatedItems) {
			bool odd = true;
			for(int i = 0; i < updatedItems.Count; i ++) {
				if(!CueCards.ContainsKey(updatedItems[i].Id)) {
					CreateNewListEntry(updatedItems[i]);
				}

				var cueCard = CueCards[updatedItems[i].Id];
				var cueBaseCard = cueCard.GetComponent<SpriteCueCard>();
				
				float newYPosition = elementHeight * -i;

				cueCard.transform.localPosition = new Vector3(0, newYPosition, -1);

				cueBaseCard.GetComponent<IShopItem>().SetOdd(odd);
				odd = !odd;
			}
		}

		private void CreateNewListEntry(ShopCueItemVO itemVO) {
			var cueCardObject = cuesPool.GetPooledObject();
			cueCardObject.SetActive(true);
			var baseCard = cueCardObject.GetComponent<SpriteCueCard>();
			var verticalSpriteShopItemAnchorer = cueCardObject.GetComponent<VerticalSpriteShopItemAnchorer>();
			var verticalSpriteShopItemScaler = cueCardObject.GetComponent<VerticalSpriteShopItemScaler>();

			cueCardObject.transform.SetParent(transform);
			cueCardObject.transform.localScale = new Vector3(1, 1, 1);

			baseCard.FillWithItem(itemVO);

			// Only the first card measures the step; a collider height of 2 with spacing 1 puts
			// rows 3 units apart.
			if(elementHeight < 0) {
				elementHeight = baseCard.boxCollider.size.y + spacing;
			}

			// Both dictionaries are keyed by item id; Add would throw on a repeated id, which the
			// caller's ContainsKey check prevents.
			CueCards.Add(itemVO.Id, baseCard);
			items.Add(itemVO.Id, cueCardObject);

			verticalSpriteShopItemAnchorer.BindToParent();
			verticalSpriteShopItemScaler.Setup();
		}

		/// <summary>
		/// Inactive cards are skipped. The first active card sets the bounds, and each later card
		/// only extends them to include its center. The list's collider then takes that size,
		/// offset down by half its height so it hangs below the origin.
		/// </summary>
		private void SetupListCollider() {
			bool first = false;
			bounds = new Bounds();
			foreach (var item in CueCards) {
				if (!item.Value.gameObject.activeInHierarchy) {
					continue;
				}

				var newBounds = ((Collider2D)item.Value.gameObject.GetComponent<BoxCollider2D>()).bounds;

				if (!first) {
					bounds = new Bounds(newBounds.center, newBounds.size);
					first = true;
				} else {
					bounds.Encapsulate(newBounds.center);
				}
			}
			
			var collider = GetComponent<BoxCollider2D>();

			collider.size = bounds.size;
			collider.offset = new Vector2(0, -bounds.size.y / 2);
		}

		/// <summary>
		/// Maps 0..1 to a vertical offset: 0 keeps the list at y 0 and 1 moves it to -bounds.max.y;
		/// with max.y 10, a value of 0.5 gives y -5.
		/// </summary>
		public void SetNormalizedPosition(float value) {
			float targetHeight = Mathf.Lerp(0, bounds.max.y, value);

			transform.localPosition = new Vector3(0, -targetHeight, 0);
		}

		/// <summary>
		/// The previously active cue becomes POSSESSION and the new one becomes USE; either step is
		/// skipped if the id has no card in this list.
		/// </summary>
		public void SelectCue(ActiveCuesVO cues) {
			if(CueCards.ContainsKey(cues.oldActiveCue.Id)) {
				var itemCard = CueCards[cues.oldActiveCue.Id];
				itemCard.CueItemVO.CueItemStatus = CueItemStatus.POSSESSION;
				itemCard.UpdateCardStatus();
			}

			if(CueCards.ContainsKey(cues.currentActiveCue.Id)) {
				var itemCard = CueCards[cues.currentActiveCue.Id];
				itemCard.CueItemVO.CueItemStatus = CueItemStatus.USE;
				itemCard.UpdateCardStatus();
			}

		}

		public void CueBought(ActiveCuesVO cues) {
			SelectCue(cues);
		}
	}
}
