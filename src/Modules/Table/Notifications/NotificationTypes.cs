/*
 * Values run from 0 for B_EVENT_NONE to 17 in declaration order, so B_EVENT_NONE is also the
 * default of an unset field, and inserting or moving a member shifts every number after it.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Notifications
{
    // Events of the table logic (logic_status "event"); the names are the texts' IDS
    public enum NotificationTypes
    {
        B_EVENT_NONE,
        B_EVENT_START,
        B_EVENT_GAME_END_3_TIMEOUTS,
        B_CALL_POCKET,
        B8_EVENT_TABLE_CLOSE,
        B8_EVENT_WHITE_IN_HAND,
        B8_EVENT_GAME_END,
        B8_FAULT_OPEN_WHITE_IN_HOLE,
        B8_FAULT_CLOSE_WHITE_IN_HOLE,
        B8_FAULT_CLOSE_WHITE_HIT_OPONENT,
        B8UK_EVENT_TABLE_CLOSE,
        B8UK_FAULT_OPEN_WHITE_IN_HOLE,
        B8UK_FAULT_CLOSE_WHITE_IN_HOLE,
        B9_EVENT_AFTER_PUSHOUT,
        B9_FAULT_OPEN_WHITE_IN_HOLE,
        B9_FAULT_CLOSE_WHITE_IN_HOLE,
        BS_FAULT_RB_WHITE_IN_HOLE,
        BS_FAULT_RB_COLOR_IN_HOLE
    }
}
