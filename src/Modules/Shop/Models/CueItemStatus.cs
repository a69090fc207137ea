/*
 * Five item states; NOT_FOR_SALE is 4, so casting from CueStatusTypes mismatches.
 */
namespace Assets.Scripts.Billiards.Modules.Shop.Models
{
    public enum CueItemStatus
    {
        BUY,
        POSSESSION,
        USE,
        OWNED,
        NOT_FOR_SALE
    }
}
