/*
 * Shows a chat bubble that pops in with a text and fades out on its own. DisplayText sets the text
 * at once when the bubble is hidden. When it is visible, it hides the bubble first and sets the
 * text 0.6 seconds later. Show fades the bubble in and schedules Hide after 3 seconds. The
 * isHidden flag chooses between the two paths.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Billiards.App;
 
namespace Assets.Scripts.Billiards.Modules.Table.Chat
{
	public class ChatBubbleView : StrangeBehaviour, IPoolableBehaviour
    {
		/// <summary>
		/// False anchors the bubble at its right edge (pivot x 1) and mirrors the background
		/// horizontally, true anchors it at the left edge, and both keep the background flipped
		/// vertically.
		/// </summary>
		public bool Right
		{
			set
            {
                     if(!value)
                     {
                        toScale.pivot = new Vector2(1, toScale.pivot.y);
                        backgroundImage.transform.localScale = new Vector3(-1, -1, 1);

                     }      
                     else
                     {
                        toScale.pivot = new Vector2(0, toScale.pivot.y);
                        backgroundImage.transform.localScale = new Vector3(1, -1, 1);
                     }
               
            }
		}

		protected override void Start()
		{
			Hide();
		}

		public void StartAfterPool()
        {
		    Hide();
        }

		public void OnReturnToPool()
		{
		}

        public void DisplayText(string text)
        {
            if (isHidden)
            {
               properSet(text);
            }
            else
            {
                // Stops the pending 3-second auto-hide and fade on the root, so they cannot hide
                // the new text early.
                DOTween.Kill(transform);
                Sequence sequence = DOTween.Sequence().SetTarget(transform);
                sequence.AppendCallback(() => {
                    Hide();
                });
                sequence.AppendInterval(0.6f);
                sequence.AppendCallback(() =>
                {
                    properSet(text);
                });
            }
        }

        [SerializeField]
        Assets.Scripts.Billiards.App.Components.VocabularyTextSetter textSetter;

		[SerializeField]
		private Image backgroundImage;
            
        [SerializeField]
        private Text text;

        [SerializeField]
        private RectTransform toScale;

        [SerializeField]
        private CanvasGroup canvasGroup;

        [Inject]
        public SoundSystem SoundSystem { get; set; }

        public bool playSoundOnPop = false;

		private void Show()
		{
            toScale.gameObject.SetActive(true);
			DOTween.Kill(transform);
			// Stops a running hide scale tween, whose completion would otherwise deactivate the
			// bubble just shown.
			DOTween.Kill(toScale.transform);
			toScale.transform.localScale = new Vector3(1, 1, 1);
			transform.localScale = new Vector3(1f, 1f, 1f);
			isHidden = false;
            DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 1f, 0.5f).SetTarget(transform);
            DOVirtual.DelayedCall(3f, Hide).SetTarget(transform);
        }

		private void Hide()
		{
			isHidden = true;

            DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 0f, 0.5f).SetTarget(transform);
            // This tween targets toScale, so killing the tweens on the root transform leaves it
            // running.
            toScale.transform.DOScale(1.3f, 0.5f).OnComplete(() => { toScale.transform.localScale = new Vector3(1, 1, 1); toScale.gameObject.SetActive(false); });
        }
        
        string nextTest;
        bool isHidden;

        void properSet(string text) {
            if (playSoundOnPop) {
                SoundSystem.PlaySound("chat_pop");
            }
            textSetter.IDS = text;

            Show();
            toScale.sizeDelta = new Vector2(500, 500);
            // Fits the bubble to the text plus padding; for example, a preferred size of 200 by 40
            // gives 250 by 100.
            toScale.sizeDelta = new Vector2(this.text.preferredWidth + 50, this.text.preferredHeight + 60);
        }
	}
}
