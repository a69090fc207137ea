/*
 * Represents a single cue card in the shop list. FillWithItem binds it to a ShopCueItemVO,
 * rebuilds the cue image from the factory, sets the name and action box, and passes the item to
 * every status box. UpdateCardStatus can be called again after the VO's status changes to refresh
 * those boxes.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models.CueItemCard;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.Shop.BaseShop;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Shop.ValueObjects;
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.CueShop {
	public class SpriteCueCard : IShopItem {

		[SerializeField] private VocabularyTextSetter cueNameText;
		[Inject] public BilliardsAssetManager AssetManager { get; set; }
		[Inject] public CueFactory CueFactory {get;set;}
		[Inject] public CueItemSelectedSignal CueItemSelected { get; set; }

		private ShopCueItemVO cueItemVO;
		public ShopCueItemVO CueItemVO {
			get {
				return cueItemVO;
			}
		}

		public GameObject cueImageHolder;
		public TextMeshResizer cueNameTextResizer;
		public GameObject background;
		public CueActionBox cueActionBox;
		private ICueCardStatusBox[] cueCardStatusBoxes;
		public BoxCollider2D boxCollider;
		private SpriteInputHandler spriteInputHandler;

		/// <summary>
		/// Each reference is fetched only while still missing, so repeat calls skip lookups already
		/// done; the status box search includes inactive children.
		/// </summary>
		protected override void Start() {
			base.Start();

			if(boxCollider == null) {
				boxCollider = GetComponent<BoxCollider2D>();
			}

			if(cueCardStatusBoxes == null) {
				cueCardStatusBoxes = GetComponentsInChildren<ICueCardStatusBox>(true);
			}

			if(spriteInputHandler == null) {
				spriteInputHandler = GetComponent<SpriteInputHandler>();
			}
		}

		public override void FillWithItem(ShopItemBaseVO itemBase) {
			// Start is called directly because a pooled card may be filled before Unity has run
			// its Start.
			Start();
			spriteInputHandler.UpdateReferences();

			cueItemVO = (ShopCueItemVO)itemBase;

			// Cue images from the previous item are destroyed before the new cue is created.
			foreach(Transform child in cueImageHolder.transform) {
				Destroy(child.gameObject);
			}

			var cue = CueFactory.CreateCue(cueItemVO);

			cue.transform.SetParent(cueImageHolder.transform, false);
			SetCueName();
			cueActionBox.Setup(cueItemVO);

			UpdateCardStatus();
		}

		private void SetCueName() {
			cueNameText.Set(cueItemVO.Name, new SplitTextFormatter());
	
			// The name text is fitted to the card collider's width.
			cueNameTextResizer.SetText(boxCollider.size.x);
		}

		public override void SetOdd(bool odd) {
			background.SetActive (odd);
		}

		public void UpdateCardStatus() {

			foreach(var box in cueCardStatusBoxes) {
				box.UpdateStatus(cueItemVO);
			}
		}
	}
}
