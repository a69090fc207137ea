/*
 * StrangeBehaviour subclass that adds no behaviour of its own.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Controller
{
	public class BandController : StrangeBehaviour
	{
		public BandController ()
		{
		}
	}
}
