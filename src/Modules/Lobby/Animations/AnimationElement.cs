/*
 * MonoBehaviour component with no fields or methods of its own.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Animations
{
    public class AnimationElement : MonoBehaviour
    {
    }
}
