/*
 * Holds shared chat state: whether the chat panel is open, plus rate-limit data for sent messages.
 * That data is a count since the last reset, a limit of three and the time of the last click.
 */
using System;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Chat
{
    public class ChatModel
    {
        public int numberOfMessagesAfterLastCleanUp = 0;

        public readonly int MessageLimit = 3;
        /// <summary>
        /// Starts at DateTime's default minimum, so the first click always sees far more than 10
        /// seconds elapsed.
        /// </summary>
        public DateTime lastMessageTime;

        public ChatModel()
        {
            IsOpened = new NotifiableValue<bool>(false);
        }

        public NotifiableValue<bool> IsOpened
        {
            get;
            set;
        }
    }
}
