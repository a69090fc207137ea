/*
 * Plain data holder for gamestate connection details: host, ports, user id, sid and group id.
 */
namespace Assets.Scripts.Billiards.App.Logic.Models
{
	public class GamestateConnectionModel
	{
		public string host;
		public string ports;
		public int user_id;
		public string sid;
		public int group_id;
		public GamestateConnectionModel()
		{
		}
	}
}
