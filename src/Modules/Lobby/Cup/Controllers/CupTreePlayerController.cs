/*
 * Shows one player in a bracket slot: a truncated name, avatar, flag, level, optional points and a
 * waiting-for-next-round indicator. Setup fills the avatar view from a PlayerInCup and starts an
 * avatar download when the image is not loaded yet. It also stores the player's id, which Id
 * exposes for matching points to a side.
 */
namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Controllers
{
    using DG.Tweening;
    using UnityEngine;
    using Assets.Scripts.Common.Helpers;
    using UnityEngine.UI;
    using Assets.Scripts.Billiards.Modules.Cup;
    using strange.extensions.context.impl;
    using Assets.Scripts.Billiards.Modules.Lobby.Cup.Data;
    using Assets.Scripts.Billiards.App.Components;
    using Assets.Scripts.Billiards.Modules.Lobby.Cup.View;
    using Assets.Scripts.Billiards.Modules.Preloader;
    using UnityEngine.Events;

    public class CupTreePlayerController : StrangeBehaviour
    {
        /// <summary>
        /// Names longer than this are cut to 12 characters plus "...", which keeps the result at
        /// exactly 15.
        /// </summary>
        private const int MAX_NAME_TAG_LENGTH = 15;

        [SerializeField] private GetContent avatar;
        [SerializeField] private VocabularyTextSetter name;
        [SerializeField] private FlagImageController flagController;
        [SerializeField] private GameObject WaitingForNextRoundIndicator;
        [SerializeField] private GameObject PointsCounter;

        [Inject] public BilliardsAssetManager AssetManager { get; set; }

        private int id;

        public string Name
        {
            // The text goes through the vocabulary setter's IDS, so both vocabulary keys such as
            // IDS_WAITING and plain user names are set this way.
            set { name.IDS = TruncateNameText(value); }
        }

        public int Id
        {
            get { return id; }
        }

        public int Points
        {
            set
            {
                // A player without a points counter ignores the value. Otherwise the counter is
                // shown and the first Text found on it or its children gets the number.
                if (PointsCounter != null)
                {
                    PointsCounter.SetActive(true);
                    var points = PointsCounter.GetComponentInChildren<Text>();
                    if (points != null)
                    {
                        points.text = value.ToString();
                    }
                }
            }
        }

        public PlayerAvatarView AvatarView
        {
            get { return avatar.Content.GetComponent<PlayerAvatarView>(); }
        }

        public GameObject WaitingIndicator
        {
            get { return WaitingForNextRoundIndicator; }
        }

        private string TruncateNameText(string name)
        {
            if (name.Length > MAX_NAME_TAG_LENGTH)
            {
                // A 20-character name becomes its first 12 characters followed by "...".
                return name.Substring(0, 12) + "...";
            }
            return name;
        }

        public void Setup(PlayerInCup PlayerInCup)
        {
            AnimateActiveObjectHelper.AnimationOut(WaitingIndicator);
            var avatarView = AvatarView;
            avatarView.SetPlayerId(PlayerInCup.UserId);
            avatarView.SetFlag(PlayerInCup.Country);
            avatarView.SetLevel(PlayerInCup.UserLevel);

            PreparePlayerAvatar(PlayerInCup);
            avatarView.SetAvatar(PlayerInCup.Avatar);
            avatarView.ShowPlayer();

            // The id is stored only at the end of Setup and is read back through Id when points
            // arrive.
            id = PlayerInCup.UserId;
        }

        private void PreparePlayerAvatar(PlayerInCup player)
        {
            // The download runs only when no avatar image is loaded yet. Its callback writes the
            // image into the player's Avatar holder when it arrives.
            if (player.Avatar.Value == null)
            {
                StartCoroutine(AssetManager.GetAvatar(player.UserId, player.ImgUrl, t =>
                {
                    player.Avatar.Value = t;
                }));
            }
        }

        public void SetWaitingForNextRound()
        {
            AvatarView.HideIndicator();
            AnimateActiveObjectHelper.AnimationIn(WaitingIndicator);
        }
    }
}
