/*
 * A part of a modal window that builds its own GameObject.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager
{
    public interface DialogWindowElement
    {
        GameObject Create();
    }
}
