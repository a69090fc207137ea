/*
 * Turns off Unity's global multitouch input, so only one touch is reported until the enable
 * command runs.
 */
using strange.extensions.command.impl;

using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands.Multitouch
{
    public class DisableMultitouchCommand : Command
    {
        public override void Execute()
        {
            Input.multiTouchEnabled = false;
        }
    }
}
