/*
 * Steers a missile vertically toward the object tagged Player by setting the y direction and speed
 * of its MovingObject each frame. Whenever the player crosses from above the missile to below it,
 * or back, speed resets to 0. ChangeSpeed then halts the missile when it is within 0.01 units of
 * the player's height, and otherwise raises its speed to at least 0.5.
 */
using UnityEngine;

public class TestMissile : MonoBehaviour
{
    private GameObject Player;
    /// <summary>
    /// Remembers the last chosen direction, so the speed reset fires only when the direction flips.
    /// </summary>
    private bool DirectUp = true;

    private void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        // Retries the lookup each frame in case no player existed at Start; without one, the
        // missile does nothing.
        if (Player == null)
        {
            Player = GameObject.FindGameObjectWithTag("Player");
        }
        if (Player == null)
        {
            return;
        }
        
        if (Player.transform.position.y > transform.position.y)
        {
            GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Direction.y = 1;
            if (!DirectUp)
            {
                DirectUp = true;
                GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Speed = 0;
            }
        }
        else
        {
            GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Direction.y = -1;
            if (DirectUp)
            {
                DirectUp = false;
                GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Speed = 0;
            }
        }

        ChangeSpeed();
    }

    void ChangeSpeed()
    {
        // Moving up with the player less than 0.01 above means the missile has caught up. Example:
        // player y 2.005 and missile y 2.0 give 0.005, so speed becomes 0.
        if (GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Direction.y > 0 && Player.transform.position.y - transform.position.y < 0.01f)
        {
            GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Speed = 0;
            return;
        }
        if (GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Direction.y < 0 && transform.position.y - Player.transform.position.y < 0.01f)
        {
            GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Speed = 0;
            return;
        }
        // Speed is only raised here, never lowered, so a larger speed stays as it is.
        if (GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Speed < 0.5f)
        {
            GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Speed = 0.5f;
        }
    }
}
