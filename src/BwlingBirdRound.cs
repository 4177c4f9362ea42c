/*
 * Respawns a group of birds. Child local positions are recorded at Start. Once every child has
 * been destroyed, the group moves 5 units left of its start, is refilled with Bird instances at
 * those positions, and gets speed 3 until its x reaches the start again.
 */
using System.Collections.Generic;
using UnityEngine;

public class BwlingBirdRound : MonoBehaviour
{
    public GameObject Bird;
    private List<Vector3> listPostitionOfBird;
    private Vector3 OrignalPostion;
    // Start is called before the first frame update
    void Start()
    {
        OrignalPostion = transform.position;
        listPostitionOfBird = new List<Vector3>();
        for (int i = 0; i < transform.childCount; i++)
        {
            listPostitionOfBird.Add(transform.GetChild(i).localPosition);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.childCount == 0)
        {
            // e.g. a start x of 10 respawns the group at x = 5.
            transform.position = OrignalPostion - new Vector3(5f,0f);
            foreach(var item in listPostitionOfBird)
            {
                GameObject bird = Instantiate(Bird);
                bird.transform.parent = transform;
                bird.transform.localPosition = item;
            }
            GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Speed = 3f;
        }

        if (transform.position.x >= OrignalPostion.x)
        {
            GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Speed = 0f;
        }
    }
}
