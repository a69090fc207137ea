/*
 * Drives a bar of seven sockets that shows which balls of one side's group are still on the table.
 * The side is set by playerSocket. When that side's ball update arrives, showBarView reads the
 * group, fills the sockets with sprites, shows the bar and refreshes it. Elimination, position
 * import and rematch signals only refresh it. A refresh scans the physics engine's balls and hides
 * or shows sockets by game type. Start keeps the bar hidden until a group is known.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.App.Models;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.BallsSlot
{
	/// <summary>
	/// Balls left bar controller is the holder of the whole bar.
	/// </summary>
	class BallsLeftBarController : StrangeBehaviour
	{
		[Inject]
		public RematchSuccededSignal RematchSuccededSignal {get;set;}

		[SerializeField]
		private bool playerSocket;

		TextureRepository textureRepository;

		SocketsBarController socketBar;

		/// <summary>
		/// Stays unknown until showBarView runs, and while unknown every refresh hides the whole
		/// bar.
		/// </summary>
		private EBallType ballType = EBallType.BALL_TYPE_UNKNOWN;

		[Inject]
		public BallEliminatedSignal ballEliminated { get; set; }

		[Inject]
		public PlayerBallUpdatedSignal PlayerBallUpdated { get; set; }

		[Inject]
		public OpponentBallUpdateSignal OpponentBallUpdate { get; set; }

		[Inject]
		public PhysicsEngine PhysicsEngine { get; set; }
		
		[Inject]
		public BallsPositionImportedSignal ballsPositionImported { get; set; }

		[Inject]
		public TableModel TableModel { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }
			
		protected override void Start() {
			base.Start();
			textureRepository = GetComponent<TextureRepository>();
			socketBar = GetComponent<SocketsBarController>();
			ballEliminated.AddListener(OnBallEliminated);
			ballsPositionImported.AddListener(UpdateBarView);
			RematchSuccededSignal.AddListener(onRematch);
			if (playerSocket) {
				PlayerBallUpdated.AddListener(showBarView);
		
			} else {
				OpponentBallUpdate.AddListener(showBarView);
				
			}

			
			socketBar.setVisibilityOn(false);
		}
		private void OnBallEliminated(int obj) {
			UpdateBarView();
		}
		protected override void OnDestroy() {
			base.OnDestroy();
			// Listeners are removed only when the base class's registeredWithContext flag is set.
			if (registeredWithContext) {
				ballEliminated.RemoveListener(OnBallEliminated);
				ballsPositionImported.RemoveListener(UpdateBarView);
				RematchSuccededSignal.RemoveListener(onRematch);

				if (playerSocket) {
					PlayerBallUpdated.RemoveListener(showBarView);
			
				} else {
					OpponentBallUpdate.RemoveListener(showBarView);
				
				}
			}
		}

		private void onRematch()
		{
			updateBallsLeftBar();
		}

		void showBarView () {
			// The group is read again on every update signal, so a group assigned later replaces
			// the earlier sprites.
			ballType = playerSocket ? TableModel.PlayerBalls : TableModel.OpponentBalls;
			initBallsLeftBar();
			socketBar.setVisibilityOn(true);
			updateBallsLeftBar();
		}
		

		void UpdateBarView()
		{
			updateBallsLeftBar();
		}

		private void initBallsLeftBar() {
			// Full balls are ids 1 to 7 and half balls are ids 9 to 15. Any other type leaves the
			// sockets untouched.
			int neededFirstBallIndex = 0;
			switch (ballType) {
				case EBallType.BALL_TYPE_FULL: 
					neededFirstBallIndex = 1; 
					break;
				case EBallType.BALL_TYPE_HALF: 
					neededFirstBallIndex = 9; 
					break;
				default: 
					return;
			}
			for (int index = 0; index < 7; index++) {
				var ball_id = index + neededFirstBallIndex;
				Sprite ball_sprite = null;
				// Billiard8 loads a sprite named after the ball number, for example "12". The UK
				// game uses a red sprite for ids below 9 and a yellow one otherwise, so all of a
				// group's sockets look alike there.
				switch(AppStateModel.CurrentGame.Value)
				{
					case GameTypes.Billiard8:
						ball_sprite = textureRepository.GetTextureByName(ball_id.ToString()); break;
					case GameTypes.Billiard8UK:
						var uk_ball_id = ball_id < 9 ? "uk_red_big" : "uk_yellow_big";
						ball_sprite = textureRepository.GetTextureByName(uk_ball_id); break; 
				}
				socketBar.fillSocket(index, ball_sprite);
			}
		}

		private void hideBallsLeftBar() {
			socketBar.setVisibilityOn(false);
		}

		private void updateBallsLeftBar() {
			int neededFirstBallIndex = 0;
			switch (ballType) {
				case EBallType.BALL_TYPE_FULL: 
					neededFirstBallIndex = 1; 
					break;
				case EBallType.BALL_TYPE_HALF: 
					neededFirstBallIndex = 9; 
					break;
				default: 
					// With no group known the bar is hidden instead of refreshed.
					hideBallsLeftBar(); 
					return;
			}

			int ballsUnderTable = 0; 
			//controlling the balls under the table.
			for(int i = 0; i < PhysicsEngine.Balls.Count; ++i)  
			{
				BallModel ball = PhysicsEngine.Balls[i];
				// Only this group's seven ids count. For the half group that is 9 to 15 (9 + 6).
				if (ball.Id >= neededFirstBallIndex && ball.Id <= neededFirstBallIndex + 6) {
					if (ball.IsUnderTable) {
						ballsUnderTable++;
						// In Billiard8 a pocketed ball hides its own socket. In the UK game
						// pocketed balls are only counted here.
						if(AppStateModel.CurrentGame.Value == GameTypes.Billiard8){
						    socketBar.hideSocket(parse_ball_id_to_array_index(ball.Id));
						}
					} else {
						socketBar.showSocket(parse_ball_id_to_array_index(ball.Id));
					}
				}
			}
			if(AppStateModel.CurrentGame.Value == GameTypes.Billiard8UK)
			{
				//UK socket becomes transparent with the corresponding of the ballsUnderTable
				for (int i = socketBar.length() - 1; i > (socketBar.length() - 1) - ballsUnderTable; i-- ) {
                    socketBar.hideSocket(i);

				}
			}
		}

		/// <summary>
		/// This is a method that maps the ball_id to an array_index for the socket. For example,
		/// ball balls 1 to 7 will be mapped to indexes 0 to 6. Ball balls 9 to 15 will be mapped to
		/// indexes 0 to 6.
		/// </summary>
		/// <returns>The ball_id to array index.</returns>
		/// <param name="ball_id">Ballid.</param>
		int parse_ball_id_to_array_index(int ball_id) {
			// Only ids 1 to 7 and 9 to 15 reach this method, because of the range check in
			// updateBallsLeftBar.
			if (ball_id <= 7) {
				return ball_id - 1;
			} else {
				return ball_id - 9;
			}
		}
	}
}
