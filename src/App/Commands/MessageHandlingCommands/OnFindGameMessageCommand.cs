/*
 * Sends one of three find-game signals based on the message's "status" field: success with parsed
 * opponent data, searching, or fail.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Lobby.Matching;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    public class OnFindGameMessageCommand : Command
    {
        [Inject]
        public string messageParams { get; set; }
        [Inject]
        public FindGameSuccessSignal FindGameSuccessSignal { get; set; }
        [Inject]
        public FindGameSearchingSignal FindGameSearchingSignal { get; set; }
        [Inject]
        public FindGameFailSignal FindGameFailSignal { get; set; }

        public override void Execute()
        {
            var data = new JSON(messageParams);
            var findGameStatus = data["status"].str;

            // Any other status, or a missing one, matches no branch and dispatches nothing.
            if (findGameStatus == "success")
            {
                FindGameSuccessData findGameSuccessData = GetSuccessData(data);
                FindGameSuccessSignal.Dispatch(findGameSuccessData);
            }
            else if (findGameStatus == "searching")
            {
                FindGameSearchingSignal.Dispatch();
            }
            else if (findGameStatus == "fail")
            {
                FindGameFailSignal.Dispatch();
            }
        }

        /// <summary>
        /// Copies the opponent fields from a success message into a FindGameSuccessData.
        /// </summary>
        public FindGameSuccessData GetSuccessData(JSON data)
        {
            // The numeric fields (id and xp) are cast to int, so fractional values are truncated.
            var userID = (int)data["opponent_id"].n;
            var location = data["location_id"].str;
            var nickname = data["opponent_name"].str;
            var avatarImgURL = data["opponent_img_url"].str;
            var xp = (int)data["opponent_xp"].n;
            var country = data["opponent_country"].str;

            return new FindGameSuccessData
            {
                UserID = userID,
                ImgUrl = avatarImgURL,
                Location = location,
                Nickname = nickname,
                Xp = xp,
                Country = country,
            };
        }
    }
}
