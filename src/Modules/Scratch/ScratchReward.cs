/*
 * Holds the amount a single reward entry grants, fixed when it is constructed.
 */
namespace Assets.Scripts.Billiards.Modules.Scratch
{
	public class ScratchReward
	{
		public readonly int quantity;

		public ScratchReward( int quantity )
		{
			this.quantity = quantity;
		}
	}
}
