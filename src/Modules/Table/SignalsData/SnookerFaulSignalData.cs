/*
 * Plain payload for SnookerFaulSignal, which pairs it with an int.
 */
namespace Assets.Scripts.Billiards.Modules.Table.SignalsData
{
    public class SnookerFaulSignalData
    {
        public bool RepeatShotLocked;
        public bool FreeBall;
        public int EventID;
    }
}
