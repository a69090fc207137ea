/*
 * MonoBehaviour with no members; it adds no behaviour beyond being attachable.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Animations
{
    public class InOutAnimation : MonoBehaviour
    {
    }
}
