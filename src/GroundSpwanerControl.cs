using UnityEngine;

public class GroundSpwanerControl : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if(GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().enabled)
        {
            // Movement stops for good once x passes 1. Nothing here enables it again.
            if(transform.position.x > 1f)
            {
                GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().enabled =false;
            }
        }
		
	}
}
