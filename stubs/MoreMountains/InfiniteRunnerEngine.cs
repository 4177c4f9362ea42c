// Stand-in for the runner engine's classes that the game's scripts call but the game does not hold
// (not the engine's code): written from their callers, doing the work they expect.
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MoreMountains.InfiniteRunnerEngine
{
    /// <summary>Instance finds the live T or makes one.</summary>
    public class Singleton<T> : MonoBehaviour where T : Component
    {
        protected static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null) _instance = FindObjectOfType<T>();
                if (_instance == null) _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                return _instance;
            }
        }

        protected virtual void Awake() => _instance = this as T;
    }

    /// <summary>Points grow by PointsPerSecond while the game is in progress.</summary>
    public class GameManager : Singleton<GameManager>
    {
        public enum GameStatus { GameInProgress, Paused, GameOver, LifeLost }

        public GameStatus Status { get; set; } = GameStatus.GameInProgress;
        public float Points;
        public float PointsPerSecond = 10;
        GameStatus statusBeforePause;

        void Update()
        {
            if (Status == GameStatus.GameInProgress) Points += PointsPerSecond * Time.deltaTime;
        }

        public void AddPoints(float pointsToAdd) => Points += pointsToAdd;
        public void SetPointsPerSecond(float pointsPerSecond) => PointsPerSecond = pointsPerSecond;

        /// <summary>Toggles Paused and back to the status it had; a pause stops the game's time.</summary>
        public void Pause()
        {
            if (Status == GameStatus.Paused) { Status = statusBeforePause; Time.timeScale = 1; }
            else { statusBeforePause = Status; Status = GameStatus.Paused; Time.timeScale = 0; }
        }
    }

    /// <summary>The level's speed moves toward MaximumSpeed, up or down; it keeps and kills the characters.</summary>
    public class LevelManager : Singleton<LevelManager>
    {
        public enum Controls { OneButton, Swipe, LeftRight }

        public Controls ControlScheme = Controls.OneButton;
        public List<PlayableCharacter> CurrentPlayableCharacters = new List<PlayableCharacter>();
        public float InitialSpeed = 1f;
        public float MaximumSpeed = 2.5f;
        public float SpeedAcceleration = 0.5f;
        public float Speed { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            Speed = InitialSpeed;
        }

        void Update()
        {
            float step = SpeedAcceleration * Time.deltaTime;
            Speed = Mathf.Abs(MaximumSpeed - Speed) <= step ? MaximumSpeed : Speed + (MaximumSpeed > Speed ? step : -step);
        }

        /// <summary>Removes and destroys the character; with none left the game is over.</summary>
        public void KillCharacter(PlayableCharacter character)
        {
            CurrentPlayableCharacters.Remove(character);
            Destroy(character.gameObject);
            if (CurrentPlayableCharacters.Count == 0) GameManager.Instance.Status = GameManager.GameStatus.GameOver;
        }

        public void GameOverAction() => SceneManager.LoadScene(Engine.SceneName);

        /// <summary>Puts the characters back at their places and the game in progress.</summary>
        public void LifeLostAction()
        {
            GameManager.Instance.Status = GameManager.GameStatus.GameInProgress;
            foreach (PlayableCharacter character in CurrentPlayableCharacters) character.Respawn();
        }
    }

    /// <summary>
    /// Moves by Direction x Speed/10 x the level's speed each second of game time (none while paused).
    /// Speeds are on the scripts' scale, where the level's own things move at 10: a passer-by sped to 8
    /// falls behind them.
    /// </summary>
    public class MovingObject : MonoBehaviour
    {
        public float Speed = 10f;
        public float Acceleration;
        public Vector3 Direction = Vector3.left;

        void Update()
        {
            Speed += Acceleration * Time.deltaTime;
            transform.position += Direction * (Speed / 10 * LevelManager.Instance.Speed * Time.deltaTime);
        }
    }

    public class PlayableCharacter : MonoBehaviour
    {
        public float ResetSpeed = 2f;
        protected RigidbodyInterface _rigidbodyInterface;
        protected Vector3 _initialPosition;
        protected bool _grounded;

        void Start()
        {
            _rigidbodyInterface = GetComponent<RigidbodyInterface>();
            _initialPosition = transform.position;
            LevelManager.Instance.CurrentPlayableCharacters.Add(this);
        }

        protected virtual void Update()
        {
            ComputeDistanceToTheGround();
            UpdateAnimator();
            ResetPosition();
            CheckDeathConditions();
        }

        /// <summary>Grounded while the physics holds it up on something solid.</summary>
        protected virtual void ComputeDistanceToTheGround() => _grounded = GetComponent<Rigidbody2D>().grounded;

        protected void UpdateAnimator() => MMAnimator.UpdateAnimatorBoolIfExists(GetComponent<Animator>(), "Grounded", _grounded);

        /// <summary>Slows a sideways push on the ground and eases the character back to its initial x, faster the further off it is.</summary>
        protected void ResetPosition()
        {
            Rigidbody2D body = GetComponent<Rigidbody2D>();
            if (_grounded) body.velocity = new Vector2(body.velocity.x * Mathf.Max(0, 1 - 2 * Time.deltaTime), body.velocity.y);
            Vector3 p = transform.position;
            p.x += (_initialPosition.x - p.x) * Mathf.Clamp(ResetSpeed * Time.deltaTime, 0, 1);
            transform.position = p;
        }

        /// <summary>Killed through the level once it has left the camera's view to the left or below.</summary>
        protected void CheckDeathConditions()
        {
            Camera cam = Camera.main;
            BoxCollider2D box = GetComponent<BoxCollider2D>();
            if (cam == null || box == null) return;
            Rect view = cam.View(), b = box.Box();
            if (b.x + b.width < view.x || b.y + b.height < view.y) LevelManager.Instance.KillCharacter(this);
        }

        internal void Respawn()
        {
            transform.position = _initialPosition;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }

        public virtual void MainActionStart() { }
        public virtual void MainActionEnd() { }
        public virtual void MainActionOngoing() { }
        public virtual void LeftStart() { }
        public virtual void LeftEnd() { }
        public virtual void LeftOngoing() { }
        public virtual void RightStart() { }
        public virtual void RightEnd() { }
        public virtual void RightOngoing() { }
        public virtual void UpStart() { }
        public virtual void UpEnd() { }
        public virtual void UpOngoing() { }
        public virtual void DownStart() { }
        public virtual void DownEnd() { }
        public virtual void DownOngoing() { }
    }

    /// <summary>The runner: it jumps on the main action, and pushes left and right as LeftRightMove does.</summary>
    public class Jumper : LeftRightMove
    {
        public float JumpForce = 8f;
        public float CooldownBetweenJumps = 0.3f;
        public bool JumpedByItem;
        float lastJumpTime = float.NegativeInfinity;
        bool wasGrounded;

        /// <summary>Landing clears JumpedByItem.</summary>
        protected override void ComputeDistanceToTheGround()
        {
            base.ComputeDistanceToTheGround();
            if (_grounded && !wasGrounded) JumpedByItem = false;
            wasGrounded = _grounded;
        }

        /// <summary>Jumps when grounded and the cooldown has passed; its own jump clears JumpedByItem.</summary>
        public override void MainActionStart()
        {
            if (GameManager.Instance.Status != GameManager.GameStatus.GameInProgress) return;
            if (!_grounded || Time.time - lastJumpTime < CooldownBetweenJumps) return;
            lastJumpTime = Time.time;
            _grounded = false;
            JumpedByItem = false;
            _rigidbodyInterface.Velocity = new Vector3(_rigidbodyInterface.Velocity.x, 0);
            _rigidbodyInterface.AddForce(Vector3.up * JumpForce);
        }

        public void SetInitialPosition(Vector3 position) => _initialPosition = position;
    }

    public class Spawner : MonoBehaviour { }

    /// <summary>While Spawning, places the pool's next copy here once the last one has moved off by its size and a gap.</summary>
    public class DistanceSpawner : Spawner
    {
        public Vector3 MinimumGap = Vector3.right;
        public Vector3 MaximumGap = 3 * Vector3.right;
        public bool Spawning = true;
        GameObject last;
        float gap;

        void Update()
        {
            if (!Spawning) return;
            if (last != null && last.activeSelf && transform.position.x - last.transform.position.x < Width(last) + gap) return;
            GameObject copy = GetComponent<MultipleObjectPooler>().GetPooledGameObject();
            if (copy == null) return;
            copy.transform.position = transform.position;
            copy.SetActive(true);
            last = copy;
            gap = Random.Range(MinimumGap.x, MaximumGap.x);
        }

        static float Width(GameObject go) => go.GetComponent<BoxCollider2D>()?.size.x ?? 1f;
    }
}
