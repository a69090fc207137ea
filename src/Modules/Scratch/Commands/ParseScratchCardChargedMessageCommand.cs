/*
 * Parses the injected server message text as JSON and dispatches the charged-confirmation signal
 * only when the message has no "error" field; a message with an error dispatches nothing.
 */
using System;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Scratch.Commands
{
	public class ParseScratchCardChargedMessageCommand : Command
	{
		[Inject] public String Data { get; set; }
		[Inject] public ScratchcardChargedConfirmationSignal ChargedConfirmation { get; set; }
		
		public override void Execute()
		{
			var json = new JSON(Data);

			if (!json.HasField("error"))
			{
				ChargedConfirmation.Dispatch();
			}
		}
	}
}
