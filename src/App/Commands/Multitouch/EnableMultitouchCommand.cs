/*
 * Turns Unity's global multitouch input back on, undoing the disable command's setting.
 */
using strange.extensions.command.impl;

using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands.Multitouch
{
    public class EnableMultitouchCommand : Command
    {
        public override void Execute()
        {
            Input.multiTouchEnabled = true;
        }
    }
}
