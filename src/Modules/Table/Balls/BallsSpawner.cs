/*
 * On Start, takes a pooled GameObject for each ball model in the physics engine, parents it under
 * this spawner, scales it by the model's size and registers its BallController in the shared
 * AllBalls collection. Id 0 uses the white-ball prefab's pool. Every other id uses the normal pool
 * and passes through the injected IPrepareBall for game-specific texturing and extras. After
 * spawning, the spawner's own scale is set from the game type and the physics world scale.
 * OnDestroy returns each ball to the pool it came from.
 */
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Balls.BallSpawner;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.Assertions;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
	public class BallsSpawner : StrangeBehaviour, IBindable 
	{
        /// <summary>
        /// Pool key for every non-white ball; OnDestroy uses the same prefab to find the pool to
        /// return to.
        /// </summary>
        [SerializeField]
        private GameObject BallPrefab = null;

        [SerializeField]
        private GameObject WhiteBallPrefab = null;

		[Inject]
		public strange.extensions.injector.api.IInjector Injector { get; set; }

        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }

        [Inject("AllBalls")]
        public BallsCollection AllBalls { get; set; }

        [Inject]
        public App.Models.TableConnectionModel TableConnectionModel { get; set; }

        [Inject]
        public IPrepareBall PrepareBall { get; set; }

		[Inject]
		public PoolGlobal GlobalPool { get; set; }





        protected override void Start()
        {
			base.Start();
			foreach(BallModel ballModel in PhysicsEngine.Balls)
			{
				GameObject ballObject = null;
				// Id 0 is the white ball; it skips IPrepareBall entirely.
				if(ballModel.Id == 0)
				{
					ballObject = PrepareWhiteBall();
				}
				else
				{
					ballObject = PrepareOtherBalls(ballModel);
				}

				// Resets a reused pooled object to the spawner's origin.
				ballObject.transform.localPosition = Vector3.zero;
				float ballModelSize = (float)ballModel.Size;
				ballObject.transform.localScale = new Vector3(ballModelSize, ballModelSize, ballModelSize);

				BallController controller = ballObject.GetComponentInChildren<BallController>();
				// The controller is linked to its model before it joins AllBalls, so code reacting
				// to BallAdded sees a ball that already has its model.
				controller.Model = ballModel;
				AllBalls.AddBall(controller);
			}
			

			// Snooker uses 6.958 and every other game type uses 6.7. Dividing by the world scale
			// gives the final size; for example 6.7 / 2 gives a uniform 3.35.
			float tableSizeScale = GameTypesHelper.ConvertToGameType(TableConnectionModel.GameType) == App.Models.GameTypes.Snooker ? 6.958f : 6.7f;
			transform.localScale = new Vector3(tableSizeScale, tableSizeScale, tableSizeScale) / (float)PhysicsEngine.GetWorldScale();

		}

        protected override void OnDestroy()
        {
			// The id-0 rule from spawning is repeated here, so each ball goes back to the pool it
			// was taken from.
			Pool normalBallPool = GlobalPool.GetPool(BallPrefab);
			Pool whiteBallPool = GlobalPool.GetPool(WhiteBallPrefab);

			foreach(BallController ball in AllBalls.Balls)
			{
				if(ball.Model.Id != 0)
				{
					normalBallPool.ReturnPooledObject(ball.gameObject);
				}
				else
				{
					whiteBallPool.ReturnPooledObject(ball.gameObject);
				}
			}

			base.OnDestroy();
        }
        
        private GameObject PrepareWhiteBall()
		{
			Pool pool = GlobalPool.GetPool(WhiteBallPrefab);
			GameObject whiteBallObject = pool.GetPooledObject();

			whiteBallObject.transform.parent = transform;
			// The white ball is reinjected after it leaves the pool, while other balls are
			// reinjected in the callback passed to GetPooledObject.
			GameObjectHelper.Reinject(whiteBallObject, Injector);

			whiteBallObject.name = "White";
			return whiteBallObject;
		}

		private GameObject PrepareOtherBalls(BallModel ballModel)
		{
			Pool pool = GlobalPool.GetPool(BallPrefab);
			GameObject ballObject = pool.GetPooledObject((x) => 
				{
					GameObjectHelper.Reinject(x, Injector);
				}
			);
			ballObject.transform.parent = transform;

			// Runs after parenting, so any child prefabs the preparer adds end up under a ball
			// that is already in this spawner's hierarchy.
			PrepareBall.PrepareBall(ballObject, ballModel);

			return ballObject;
		}
	}
}
