/*
 * Animates the cue with DOTween. The root transform is moved and rotated around the table, one
 * pivot slides along the cue's local x to show draw force, and another slides along local y to
 * show the hit offset. Each public method starts a tween and returns it so callers can sequence
 * it. IsNextToWhiteBall becomes true only when the move to the white ball finishes, and every move
 * that takes the cue away or strikes sets it false. startPosition is captured in Start, after the
 * narrow-screen shift, and serves as the resting place off the table.
 */
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    public class CueView : StrangeBehaviour
    {
        [SerializeField]
        private GameObject cuePivot;
        [SerializeField]
        private GameObject cueYPivot;

        [Inject]
        public BallsSpawner BallsHolder { get; set; }

        [Inject("AimArea")]
        public GameObject TableHitArea { get; set; }

        [Inject]
        public PowerUpModel PowerUpModel { get; set; }

        [Inject]
        public ScreenDataModel ScreenDataModel { get; set; }

        public NotifiableValue<bool> IsNextToWhiteBall { get; private set; }

        private BallController whiteBall;

        private Vector3 startPosition;

        public CueView()
        {
            // Created in the constructor rather than in Start, so other components can subscribe
            // to it in their own Start whatever order Start runs in.
            IsNextToWhiteBall = new NotifiableValue<bool>(false);
        }

        // Use this for initialization
        protected override void Start ()
	    {
            base.Start();

            // Runs before startPosition is read, so the stored rest position includes the shift.
            MoveOutCuesIfNeeded();

            startPosition = transform.position;

            PowerUpModel.PowerShotActive.ValueChanged += OnPowerShotActive;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            PowerUpModel.PowerShotActive.ValueChanged -= OnPowerShotActive;
        }

        private void MoveOutCuesIfNeeded()
        {
            if (ScreenDataModel.ScreenWidthClassification == ScreenWidthClassification.NARROW)
            {
                // Pushes the cue 2 units further out on the side it already sits on, e.g. x = -3
                // becomes -5. Mathf.Sign returns 1 for zero, so x = 0 moves right.
                var movement = 2*Mathf.Sign(transform.position.x);
                transform.position = new Vector3(transform.position.x + movement, transform.position.y,
                    transform.position.z);
            }
        }

        private BallController WhiteBall
        {
            get
            {
                if (whiteBall == null)
                {
                    // Looked up once, by the child name "White" under the spawner, and then
                    // cached.
                    whiteBall = BallsHolder.transform.FindChild("White").GetComponent<BallController>();
                }
                return whiteBall;
            }
        }

        private void OnPowerShotActive()
        {
            // Starting a power shot returns the force pivot to the zero-force offset of the
            // power-shot base.
            if (PowerUpModel.PowerShotActive)
            {
                setForce(0);
            }
        }

        public Tween setForce(double force, float time = 0.1f)
        {
          // Local x = base - force*4, with base -0.5 during a power shot and -0.3 otherwise; e.g.
          // force 0.25 without a power shot gives -1.3.
          return  cuePivot.transform.DOLocalMoveX((PowerUpModel.PowerShotActive?-0.5f:-0.3f)-(float) force*4, time);
        }

        public Tween setHitPosition(float hitX, float time = 0.1f)
        {
           // For example, hitX 1 gives -0.15 and hitX -1 gives 0.15.
           return cueYPivot.transform.DOLocalMoveY(-0.15f*hitX, time);
        }

        public Tween aimToAngle(double angle, float time = 0.3f)
        {
          return transform.DORotate(new Vector3(0f, 0f, (float) angle), time);
        }

        public Tween PutCueOffTheTable(float time = 0.5f)
        {
            // Moves to the rest position one unit further along z. The flag is cleared at once,
            // not when the tween ends.
            var tween = transform.DOLocalMove(new Vector3(startPosition.x, startPosition.y, startPosition.z + 1f), time);
            IsNextToWhiteBall.Value = false;
            return tween;
        }

        public Tween PutCueNextToWhiteBall(float time = 0.5f)
        {
            Vector3 ballPosition = WhiteBall.getViewPosition();
            // Kills any running moves on the root, such as a retract, so they do not fight this
            // one.
            transform.DOKill();
            return
                transform.DOLocalMove(new Vector3(ballPosition.x, ballPosition.y, startPosition.z - 1), time)
                    .OnComplete(() =>
                    {
                        IsNextToWhiteBall.Value = true;
                    });
        }

        public Tween ShootAnimation()
        {
            IsNextToWhiteBall.Value = false;
            // Moves the force pivot to -0.2 in 0.1 s, which is closer to zero than any setForce
            // result for a non-negative force.
            return cuePivot.transform.DOLocalMoveX(-.2f, 0.1f);
        }

        public Tween RetractCue()
        {
            IsNextToWhiteBall.Value = false;

            transform.DOKill();
            var cueRight = cuePivot.transform.right;
            var vel = new Vector2(cueRight.x, cueRight.y);
            vel.Normalize();
            // The ray starts 10 units behind the cue along its pointing direction and runs 50
            // units forward, so it crosses the aim area from outside.
            var startPosition = new Vector2(transform.position.x - vel.x * 10, transform.position.y - vel.y * 10);

            RaycastHit2D[] result = Physics2D.RaycastAll(startPosition, vel, 50);
            foreach (var raycastHit2D in result)
            {
                // The cue moves to the first hit in the array that belongs to the table hit area.
                if (raycastHit2D.collider.gameObject == TableHitArea.gameObject)
                {
                    return transform.DOMove(new Vector3(raycastHit2D.point.x, raycastHit2D.point.y, transform.position.z), 0.5f);
                }
            }

            // With no such hit, the returned tween keeps the cue where it is.
            return transform.DOMove(transform.position, 0.5f);
        }
    }
}
