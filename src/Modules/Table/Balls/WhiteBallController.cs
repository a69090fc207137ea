/*
 * Declares a behaviour that adds no members beyond its base.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
	public class WhiteBallController: StrangeBehaviour
	{
		
	}
}
