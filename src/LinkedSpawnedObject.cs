/*
 * Spawner subclass that only adds In and Out vectors and an InOutSetup flag.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class LinkedSpawnedObject : Spawner
{
    public bool InOutSetup { get; set; }

    public Vector3 In;
    public Vector3 Out;


    protected virtual void Start()
    {

    }
    protected virtual void Update()
    {

    }

}
