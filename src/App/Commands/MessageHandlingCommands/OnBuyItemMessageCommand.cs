/*
 * Parses the buy-item message inside a try block. The only visible effect is an error log with the
 * raw message if parsing the JSON or checking its fields throws.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    using Assets.Scripts.Billiards.App.Models.PlayerModels;
    using Assets.Scripts.Billiards.App.Signals;

    using strange.extensions.command.impl;

    using UnityEngine;

    public class OnBuyItemMessageCommand : Command
    {
        [Inject]
        public string MessageParams { get; set; }

        public override void Execute()
        {
            try
            {
                var data = new JSON(this.MessageParams);

                if (data.HasField("status"))
                {
                }
                else if (data.HasField("error"))
                {
                }
            }
            catch
            {
                // The catch takes every exception, and the logged raw MessageParams shows what
                // failed to parse.
                Debug.LogError("Parse OnBuyItemMessageCommand " + MessageParams);
            }
        }
    }
}
