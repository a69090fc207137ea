/*
 * Two cue statuses; NOT_FOR_SALE is zero here but four in CueItemStatus.
 */
namespace Assets.Scripts.Billiards.Modules.Shop
{
	public enum CueStatusTypes
	{
		NOT_FOR_SALE,
		PROMOTED
	}
}
