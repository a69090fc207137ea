/*
 * Immutable payload of a scratchcard award: which symbol was awarded, and how many of it.
 */
namespace Assets.Scripts.Billiards.Modules.Scratch
{
	public class ScratchcardAwardedSignalVO
	{
		public readonly int symbolNumber;
		public readonly long quantity;

		public ScratchcardAwardedSignalVO( int symbolNumber, long quantity )
		{
			this.symbolNumber = symbolNumber;
			this.quantity = quantity;
		}
	}
}
