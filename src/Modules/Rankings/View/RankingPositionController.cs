/*
 * Shows a rank either as a badge image, for ranks up to 3, or as plain text. The Image and Text
 * components are toggled so only one of them is visible at a time. Each badge is a serialized
 * sprite chosen by exact rank.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Rankings.View
{
    public class RankingPositionController : StrangeBehaviour
    {
        [SerializeField] private Sprite firstPositionBadge;
        [SerializeField] private Sprite secondPositionBadge;
        [SerializeField] private Sprite thirdPositionBadge;
        [SerializeField] private Text positionText;
        [SerializeField] private Image positionImage;

        public void SetPosition(int position)
        {
            if (ShouldBeShownAsImage(position))
            {
                SetPositionImage(position);
            }
            else
            {
                SetPositionText(position);
            }
        }

        private bool ShouldBeShownAsImage(int position)
        {
            // Zero and negative values also pass this test and take the image path. For them
            // GetPositionSprite returns null, so, for example, position 0 shows an enabled image
            // with no sprite.
            return position <= 3;
        }

        private void SetPositionImage(int position)
        {
            positionImage.enabled = true;
            positionText.enabled = false;
            positionImage.sprite = GetPositionSprite(position);
        }

        private void SetPositionText(int position)
        {
            positionImage.enabled = false;
            positionText.enabled = true;
            positionText.text = position.ToString();
        }

        private Sprite GetPositionSprite(int position)
        {
            switch (position)
            {
                case 1:
                    return firstPositionBadge;
                case 2:
                    return secondPositionBadge;
                case 3:
                    return thirdPositionBadge;
                default:
                    return null;
            }
        }
    }
}
