/*
 * Drives the retention bonus button each frame from the injected model. It sets whether the button
 * can be clicked, swaps the text animation when the claimable state flips, and refreshes the
 * countdown text. While the bonus is claimable, the button label alternates between two vocabulary
 * ids in a looping fade and the timer fades out. Otherwise the label fades out and the timer fades
 * in. A click claims directly while ClaimedFree is false; when it is true, the claim goes through
 * an ad if one is ready, and a dialog appears if the ad was skipped.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.RetentionBonus
{
	public class RetentionBonusButton : StrangeBehaviour
	{
		[Inject] public RetentionBonusModel RetentionBonusModel { get; set; }
		[Inject] public AdsService AdsService { get; set; }
		[Inject] public ModalWindowConstructor ModalWindowConstructor { get; set; }
		
		[SerializeField] private VocabularyTextSetter buttonText;
		[SerializeField] private VocabularyTextSetter timerText;
		[SerializeField] private Image progressBar;

		private Button button;
		private Tween textAnimation;
		/// <summary>
		/// Null until the first Update, so the first frame always builds an animation; after that
		/// it holds the last seen CanClaim value so that changes can be detected.
		/// </summary>
		private bool? previousCanClaim;


		protected override void Start()
		{
			base.Start();
			
			button = GetComponent<Button>();
			buttonText.TextFormater = new ToUpperFormater();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			if (textAnimation != null)
			{
				textAnimation.Kill();
			}
		}

		public void Update()
		{
			button.interactable = RetentionBonusModel.CanClaim;
			
			if (previousCanClaim == null || previousCanClaim.Value != RetentionBonusModel.CanClaim)
			{
				// The running tween is killed before a new one is built, so the two animations
				// never fade the same texts at the same time.
				if (textAnimation != null)
				{
					textAnimation.Kill();
					textAnimation = null;
				}

				if (RetentionBonusModel.CanClaim)
				{
					textAnimation = createCanClaimAnimation();
					progressBar.enabled = true;
				}
				else
				{
					textAnimation = createTimerAnimation();
					progressBar.enabled = false;
				}
			}
			
			
			// Runs every frame, even while the bonus is claimable and the timer text is faded out.
			timerText.IDS = GetFormattedTimeRemaining(RetentionBonusModel.SecondsTillNextBonus);

			
			
			previousCanClaim = RetentionBonusModel.CanClaim;
		}

		private Tween createCanClaimAnimation()
		{
			var buttonText1 = buttonText.GetComponent<Text>();
			var textComponent = timerText.GetComponent<Text>();
			var timerOut = DOTween.Sequence();
			timerOut.Append(textComponent.DOFade(0, 0.2f));
			
			var buttonAnimation = DOTween.Sequence();
			buttonAnimation.Append(buttonText1.DOFade(0, 0.2f));
			buttonAnimation.AppendCallback(() => buttonText.IDS = "IDS_COLLECT_COINS");
			buttonAnimation.Append(buttonText1.DOFade(1, 0.2f));
			buttonAnimation.AppendInterval(2f);
			buttonAnimation.Append(buttonText1.DOFade(0, 0.2f));
			buttonAnimation.AppendCallback(() => buttonText.IDS = "IDS_WATCH");
			buttonAnimation.Append(buttonText1.DOFade(1, 0.2f));
			buttonAnimation.AppendInterval(2f);
			// Each cycle lasts 0.2+0.2+2+0.2+0.2+2 = 4.8 s, so 1000 loops keep the label
			// alternating for 80 minutes unless CanClaim changes or the object is destroyed.
			buttonAnimation.SetLoops(1000);

			var animation = DOTween.Sequence();
			animation.Insert(0, timerOut);
			animation.Insert(0, buttonAnimation);
			return animation;
		}
		
		private Tween createTimerAnimation()
		{
			var buttonText1 = buttonText.GetComponent<Text>();
			var textComponent = timerText.GetComponent<Text>();
			var animaiton = DOTween.Sequence();
			animaiton.Append(buttonText1.DOFade(0, 0.2f));
			animaiton.Append(textComponent.DOFade(1, 0.2f));

			return animaiton;
		}


		public void ClaimRetentionBonus()
		{
			if (!RetentionBonusModel.ClaimedFree)
			{
				RetentionBonusModel.Claim();
			}
			else
			{
				if (AdsService.IsAdReady())
				{
					// Claim and showModalWindow are handed to AdsService as callbacks, and the
					// method returns so the direct claim below is not also run.
					AdsService.ShowAd(RetentionBonusModel.Claim, showModalWindow);
					return;
				}
				
				// With no ad ready, the bonus is still claimed.
				RetentionBonusModel.Claim();
			}
		}

		/// <summary>
		/// Only a Skipped result opens a dialog, which has one OK button whose action is empty; any
		/// other result does nothing here.
		/// </summary>
		private void showModalWindow(ShowResult showResult)
		{
			if (showResult == ShowResult.Skipped)
			{
				GameObject okButton =
					ButtonFactory.GetButtonWithText(ModalButtonOption.GREEN, "IDS_OK", () => { });
				
				TitleTextDialogWindowElement textElement
					= new TitleTextDialogWindowElement("IDS_WATCH_WHOLE_AD_FOR_BONUS");
				
				AnswerButtonsDialogWindowElement buttonsElement
					= new AnswerButtonsDialogWindowElement(okButton);
				
				ModalWindowConstructor.CreateModalWindow(
					Window.MODAL, textElement, null, buttonsElement);
			}
		}
		
		/// <summary>
		/// Splits seconds into zero-padded hours, minutes and seconds, e.g. 3725 gives 5 s, then 62
		/// min becomes 2 min, then 1 h, giving 01:02:05.
		/// </summary>
		string GetFormattedTimeRemaining(long timeRemaining)
		{
			var seconds = (timeRemaining%60).ToString("00");
			timeRemaining /= 60;
			var minutes = (timeRemaining % 60).ToString("00");
			timeRemaining /= 60;
			var hours = (timeRemaining % 60).ToString("00");
			
			return hours +":"+minutes+":"+seconds;
		}
    }
}
