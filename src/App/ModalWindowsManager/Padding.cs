/*
 * Four serializable float insets named Left, Right, Top and Button.
 */
using System;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager
{
    [Serializable]
    public struct Padding
    {
        public float Left;
        public float Right;
        public float Top;
        public float Button;
    }
}
