/*
 * Turns left-mouse presses into Pressed, Released and ReleasedOutside events for one ball's
 * collider by polling the mouse in Update. A press counts only if the pointer is over myCollider.
 * The release after such a press fires Released if the pointer is still over the collider, and
 * ReleasedOutside otherwise. The camera is fetched only in StartAfterPool, so no events fire
 * before that.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.Assertions;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
	[RequireComponent(typeof(PoolableBehaviour))]
	public class InputController : StrangeBehaviour, IPoolableBehaviour 
	{
		[Inject]
		public	InputEnabledModel	InputEnabledModel	
		{ 	
			get;	
			set;	
		}

		[SerializeField]
		private Collider2D myCollider = null;

		private Camera Camera;

		//------------------------------
		//EVENTS
		//------------------------------

		public event System.Action<InputController> Pressed;
		public event System.Action<InputController> Released;
		public event System.Action<InputController> ReleasedOutside;
		
		//------------------------------
		//INIT
		//------------------------------

		[Inject("Main Camera")]
		public GameObject CameraObject
		{
			get;
			set;	
		}

		/// <summary>
		/// Set only by a press on this collider, so a release is reported only for a press that
		/// began here.
		/// </summary>
		bool isPressed = false;

        public void StartAfterPool()
        {
			Camera = CameraObject.GetComponent<Camera>();
		}

		//------------------------------
		//INPUT
		//------------------------------

		private void Update()
		{
			// Input is ignored while an overlay is open, and isPressed keeps its value, so a
			// release after the overlay closes can still fire.
			if (!InputEnabledModel.OverlayWindowOpened.Value)
			{

				// Up is checked before Down, so in a frame with both, only the release branch
				// runs.
				if (Input.GetMouseButtonUp(0) && Camera)
				{
					Vector2 worldPosition = Camera.ScreenToWorldPoint(Input.mousePosition);
					if (isPressed)
					{
						if (myCollider.OverlapPoint(worldPosition))
						{
							if (Released != null)
							{
								Released(this);
							}
						}
						else
						{
							if (ReleasedOutside != null)
							{
								ReleasedOutside(this);
							}
						}
					}
					// Cleared on every release, whether or not the press began here.
					isPressed = false;
				}
				else if (Input.GetMouseButtonDown(0) && Camera)
				{
					Vector2 worldPosition = Camera.ScreenToWorldPoint(Input.mousePosition);
					if (myCollider.OverlapPoint(worldPosition))
					{
						if (Pressed != null)
						{
							Pressed(this);
						}
						isPressed = true;
					}
				}
			}
		}

        public void OnReturnToPool()
        {
        }
    }
}
