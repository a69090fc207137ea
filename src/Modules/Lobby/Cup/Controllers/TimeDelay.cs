/*
 * Holds one public Delay value, editable in the Unity inspector.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Controllers
{
    public class TimeDelay : MonoBehaviour 
    {
        public float Delay;
    }
}
