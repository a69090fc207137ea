/*
 * Shows which balls remain in a cup match. While any red is left it shows a red ball with a count;
 * otherwise it shows the image of a coloured ball taken from the array.
 */
namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Controllers
{
    using System.Collections.Generic;
    using DG.Tweening;
    using UnityEngine;
    using Assets.Scripts.Common.Helpers;
    using UnityEngine.UI;
    using Assets.Scripts.Billiards.Modules.Cup;
    using strange.extensions.context.impl;
    using Assets.Scripts.Billiards.Modules.Lobby.Cup.View;

    public class BallsLeftOnMatchController : MonoBehaviour
    {
        [SerializeField] private Image redBallImage;
        [SerializeField] private Text redBallCounter;
        [SerializeField] private Image colouredBallImage;

        [SerializeField] private List<Sprite> ballImages;

        public void SetBallsLeft(int[] ballsLeft)
        {
            int redBalls = CountRedBalls(ballsLeft);
            var redIsLeft = redBalls > 0;

            redBallCounter.gameObject.SetActive(redIsLeft);
            redBallImage.gameObject.SetActive(redIsLeft);
            colouredBallImage.gameObject.SetActive(!redIsLeft);

            if (redIsLeft)
            {
                // For ballsLeft [0, 0, 5], two zeros are counted and the counter reads "x2".
                redBallCounter.text = "x" + redBalls;
            }
            else if (ballsLeft.Length > 0)
            {
                // The first entry picks the sprite by index, so [4, 6] shows ballImages[4]. An
                // empty array leaves the coloured image with its previous sprite.
                colouredBallImage.sprite = ballImages[ballsLeft[0]];
            }

            gameObject.SetActive(true);
        }

        private int CountRedBalls(int[] ballsLeft)
        {
            int counter = 0;
            foreach (var ball in ballsLeft)
            {
                // Zero is the code for a red ball.
                if (ball == 0)
                {
                    counter++;
                }
            }
            return counter;
        }
    }
}
