/*
 * Fills one ranking row from a RankingPosition: background, rank number, avatar, nickname and coin
 * amount. SetData calls the virtual setters in a fixed order, so subclasses can replace single
 * steps without repeating the rest. The background depends on whether the row's user id equals the
 * local player's id. The avatar loads asynchronously through the injected coroutine runner. The
 * requested user id is kept on the avatar button so that, when the view is reused, a late download
 * for an earlier user is dropped.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Data;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.Rankings.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Rankings.Services
{
    public class RankingPositionView : StrangeBehaviour, IForceInject
    {
        [SerializeField] protected Text          position;
        [SerializeField] protected AvatarRawImage    avatar;
        [SerializeField] protected View.RankingPlayerAvatarButton    avatarButton;
        [SerializeField] protected VocabularyTextSetter    name;
        [SerializeField] protected Text          coins;
        [SerializeField] protected Texture defaultAvatarTexture;

        [SerializeField] protected string regularBackgroundSprite;
        [SerializeField] protected string highlightedBackgroundSprite;

        [Inject]
        public ICoroutineRunner CoroutineRunner { get; set; }

        [Inject]
        public BilliardsAssetManager AssetManager { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        public virtual void SetData(int position, RankingPosition positionData)
        {
            SetBackground(positionData.UserId, position);
            SetPosition(position);
            SetAvatar(positionData.UserId, positionData.ImgUrl);
            SetPlayerName(positionData.Nick);
            SetCoins(positionData.Coins);
        }

        protected virtual void SetBackground(int userId, int position)
        {
            // The local player's own row gets the highlighted sprite, and every other row gets the
            // regular one.
            if (userId == PlayerGamestateModel.PlayerSocialModel.ID)
            {
                SetImageSprite(AssetManager.GetByName<Sprite>(highlightedBackgroundSprite));
            }
            else
            {
                SetImageSprite(AssetManager.GetByName<Sprite>(regularBackgroundSprite));
            }

        }

        protected virtual void SetImageSprite(Sprite background)
        {
            // A null sprite hides the Image on this GameObject. The other branch only swaps the
            // sprite and leaves the enabled flag as it was.
            if (background == null)
            {
                GetComponent<Image>().enabled = false;
            }
            else
            {
                GetComponent<Image>().sprite = background;
            }
        }

        protected virtual void SetPosition(int position)
        {
            this.position.text = position.ToString();
        }

        protected virtual void SetAvatar(int userId, string imageUrl)
        {
            // The id is stored before the download starts so the callback can compare against it.
            avatarButton.UserId = userId;
            CoroutineRunner.StartCoroutine(
                AssetManager.GetAvatar(userId, imageUrl, t =>
                {
                    // Guards against stale results when a row is reused: if the row asked for user
                    // 7 and was then set to user 9, the late texture for 7 sees UserId 9 and is
                    // ignored.
                    if(userId == avatarButton.UserId)
                    {
                        avatar.SetCenterTexture(t);
                    }
                })
            );
        }

        protected virtual void SetPlayerName(string name)
        {
            this.name.IDS = name;
        }

        protected virtual void SetCoins(int winnings)
        {
            // Coins are passed through the shorthand formatter instead of being printed as raw
            // digits.
            coins.text = GalsaroHelpers.RealGalsaroShorthand(winnings);
        }
    }
}
