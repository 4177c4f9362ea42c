/*
 * Resets a bird once it has flown past x = -70: stops its MovingObject, puts it back at (14, 0)
 * and clears its group's trigger flag in MontaroManager.
 */
using UnityEngine;

public class BirdsAttack : MonoBehaviour
{
    public bool IsBird1 = true;

    private void Awake()
    {
        
    }

    // Start is called before the first frame update
    void Start()
    {
        // Movement starts disabled, so the bird waits until another script enables it.
        GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().enabled = false;

    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.x < -70)
        {
            GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().enabled = false;
            transform.position = new Vector3(14, 0);
            if (IsBird1)
            {
                MontaroManager.TriggerBird1Group = false;
            }
            else
            {
                MontaroManager.TriggerBird2Group = false;
            }
        }
    }
}
