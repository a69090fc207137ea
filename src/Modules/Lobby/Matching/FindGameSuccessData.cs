/*
 * Plain settable data about a found game's player: user id, image URL, location, nickname, XP and
 * country.
 */
namespace Assets.Scripts.Billiards.Modules.Lobby.Matching
{
    public class FindGameSuccessData
    {
        public int UserID { get; set; }
        public string ImgUrl { get; set; }
        public string Location { get; set; }
        public string Nickname { get; set; }
        public int Xp { get; set; }
        public string Country { get; set; }
    }
}
