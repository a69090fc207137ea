/*
 * Draws a player's avatar picture, a turn timer image and a concede overlay. The timer counts down
 * locally from the value given to SetTimer. Its fill grows as the turn runs out, and its colour
 * follows a gradient from green through yellow, orange and red to a dark purple, with alpha fading
 * from 0.7 to 0.5. TurnTime must be set before SetTimer, because both the fill and Update divide
 * by it.
 */
using System;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar
{
    public class GameplayAvatarView : MonoBehaviour
    {
        [SerializeField]
        private AvatarRawImage avatar;

        [SerializeField]
        private Image timer;

        [SerializeField]
        private GameObject concedeOverlay;

        /// <summary>
        /// Remaining turn time in milliseconds, decreased each frame by the wall-clock time
        /// elapsed.
        /// </summary>
        private float actuallTime;

        /// <summary>
        /// Full turn length in milliseconds, used as the divisor for the fill fraction.
        /// </summary>
        private float turnTime;

        private DateTime lastTime;

        private Gradient gradient;

        private Texture emptyTexture;

        private Tweener scaleAnimation;

        public float TurnTime
        {
            set
            {
                turnTime = value;
            }
        }

        private void Awake()
        {
            // The texture assigned in the scene is kept as the placeholder that SetAvatar restores
            // when it gets null.
            emptyTexture = avatar.texture;
            gradient = new Gradient();
            // Six colour and alpha keys at times 0, 0.22, 0.44, 0.66, 0.88 and 1, which Evaluate
            // interpolates between.
            GradientColorKey[] colorKeys = new GradientColorKey[6];
            GradientAlphaKey[] alphaKeys = new GradientAlphaKey[6];

            colorKeys[0].color = new Color(23 / 255f, 160 / 255f, 0 / 255f);
            colorKeys[0].time = 0.0f;

            colorKeys[1].color = new Color(0 / 255f, 255 / 255f, 0 / 255f);
            colorKeys[1].time = 0.22f;

            colorKeys[2].color = new Color(255 / 255f, 255 / 255f, 0 / 255f);
            colorKeys[2].time = 0.44f;

            colorKeys[3].color = new Color(255 / 255f, 128 / 255f, 0 / 255f);
            colorKeys[3].time = 0.66f;

            colorKeys[4].color = new Color(255 / 255f, 0 / 255f, 0 / 255f);
            colorKeys[4].time = 0.88f;

            colorKeys[5].color = new Color(111 / 255f, 0 / 255f, 55 / 255f);
            colorKeys[5].time = 1.0f;

            alphaKeys[0].alpha = 0.7f;
            alphaKeys[0].time = 0.0f;

            alphaKeys[1].alpha = 0.65f;
            alphaKeys[1].time = 0.22f;

            alphaKeys[2].alpha = 0.6f;
            alphaKeys[2].time = 0.44f;

            alphaKeys[3].alpha = 0.55f;
            alphaKeys[3].time = 0.66f;

            alphaKeys[4].alpha = 0.5f;
            alphaKeys[4].time = 0.88f;

            alphaKeys[5].alpha = 0.5f;
            alphaKeys[5].time = 1.0f;

            gradient.SetKeys(colorKeys, alphaKeys);

            concedeOverlay.SetActive(false);

            // Reset empties the fill and restores the scale, so the timer starts hidden.
            Reset();
        }

        public void SetAvatar(Texture texture)
        {
            if (texture != null)
            {
                avatar.SetCenterTexture(texture);
            }
            else
            {
                avatar.texture = emptyTexture;
            }
        }

        private void Update()
        {
            if (actuallTime > 0)
            {
                TimeSpan time = DateTime.Now - lastTime;
                actuallTime -= (float)time.TotalMilliseconds;

                // Example: with turnTime 30000 and 12000 ms left, percentage is 0.6. The fill is
                // 0.6 and the colour lies between the yellow key at 0.44 and the orange key at
                // 0.66.
                if (actuallTime > 0)
                {
                    float percentage = 1 - (actuallTime / turnTime);
                    timer.fillAmount = percentage;

                    timer.color = gradient.Evaluate(percentage);
                }
                else
                {
                    // Once the time runs out, Reset empties the fill. actuallTime stays at zero or
                    // below, so nothing more happens until the next SetTimer.
                    Reset();
                }
            }

            // Refreshed every frame, so each Update subtracts only the length of the last frame.
            lastTime = DateTime.Now;
        }

        private void StartScalingAnimation()
        {
            transform.DOKill();
            scaleAnimation = transform.DOScale(1.1f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        }

        public void SetTimer(float time)
        {
            lastTime = DateTime.Now;
            actuallTime = time;
            // A time of zero or less clears the timer instead of drawing it.
            if (time > 0)
            {
                timer.fillAmount = time / turnTime;
                timer.color = gradient.Evaluate(0);
            }
            else
            {
                Reset();
            }
        }

        /// <summary>
        /// Stops any running scale tween and returns the view to unit scale with an empty timer.
        /// </summary>
        private void Reset()
        {
            if (scaleAnimation != null)
            {
                scaleAnimation.Kill();
                scaleAnimation = null;
            }

            transform.localScale = new Vector3(1f, 1f, 1f);
            timer.fillAmount = 0;
        }

        public void ShowConcedeMark()
        {
            concedeOverlay.SetActive(true);
        }

        public void HideConcedeMark()
        {
            concedeOverlay.SetActive(false);
        }
    }
}
