using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.InfiniteRunnerEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// Child of the PlayableCharacter class, meant to be added to a player character, this class will handle left/right movements for your playable character.
	/// </summary>
	public class LeftRightMove : PlayableCharacter 
	{
		public float MoveSpeed = 5f;

		/// <summary>
		/// Called at Update() + calls ResetPosition()
		/// </summary>
		protected override void Update ()
		{
			ComputeDistanceToTheGround();
			UpdateAnimator ();
			ResetPosition ();
			CheckDeathConditions ();
		}
		
		/// <summary>
		/// Moves the character left
		/// </summary>
		public override void LeftOngoing ()
		{
			// This runs every frame while left is held. The force is scaled by frame time, so the
			// push builds up the same over a second at any frame rate. For example, at 60 fps a
			// frame adds 5 × 0.0167 ≈ 0.083.
			_rigidbodyInterface.AddForce(Vector3.left*MoveSpeed*Time.deltaTime);
		}

		/// <summary>
		/// Moves the character right
		/// </summary>
		public override void RightOngoing ()
		{
			// This mirrors LeftOngoing with the same scaling, so left and right push with equal
			// strength.
			_rigidbodyInterface.AddForce(Vector3.right*MoveSpeed*Time.deltaTime);
		}
	}
}
