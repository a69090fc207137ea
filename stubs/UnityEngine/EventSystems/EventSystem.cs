// Stand-in for Unity UI: EventSystem, the scene's input dispatcher (only the current one is kept; no input is read).
namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
	}
}
