/*
 * Drives a runner object's MovingObject component every frame from MontaroManager's rush state.
 * During a rush with MontaroManager.MontarLive above 0, the mover runs until x reaches -2 and then
 * has its speed set to 0. Otherwise it runs at speed 4 between x = -5 and 4, and outside that band
 * it is switched off and parked at x = 5.
 */
using UnityEngine;

public class RunCatControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (MontaroManager.OnRush && MontaroManager.MontarLive > 0) {
            if (this.transform.position.x > -2f) {
                this.GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().enabled = true;
            }
            else {
                this.GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Speed = 0;
            }
        }
        else {
            if (this.transform.position.x < 4f && this.transform.position.x > -5f)
            {
                this.GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Speed = 4f;
                this.GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().enabled = true;
            }
            else
            {
                this.GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().enabled = false;
                this.GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Speed = 4f;
                // The two-argument Vector3 sets z to 0. While x stays at 5 this branch repeats
                // every frame, which holds the object there until a rush starts.
                this.transform.position = new Vector3(5f, this.transform.position.y);
            }
        }
        
    }
}
