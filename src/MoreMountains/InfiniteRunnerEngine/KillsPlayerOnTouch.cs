using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.InfiniteRunnerEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// This class is meant to be used on game objects you want to see kill the player if it collides with them.
	/// </summary>
	public class KillsPlayerOnTouch : MonoBehaviour
	{
		/// <summary>
		/// Both the 2D and 3D trigger callbacks share one path, so the hazard works with either
		/// physics system.
		/// </summary>
		protected virtual void OnTriggerEnter2D (Collider2D other)
		{
			TriggerEnter(other.gameObject);
		}

		protected virtual void OnTriggerEnter (Collider other)
		{
			TriggerEnter(other.gameObject);
		}

		protected virtual void TriggerEnter(GameObject collidingObject)
		{
			if (collidingObject.CompareTag("Player"))
			{
				PlayableCharacter controller = collidingObject.GetComponent<PlayableCharacter>();
				// A Player-tagged object without a PlayableCharacter is ignored rather than
				// killed.
				if (controller==null)
				{
					return;
				}
				LevelManager.Instance.KillCharacter(controller);
			}
		}
	}
}
