/*
 * Drives the runner's scenery cycle of station, countryside road, station and city road from the
 * shared ground count in MontaroManager. Each frame, Update maps that count, wrapped by the last
 * threshold, to a level from 0 to 6. LevelChange reacts once per new level by calling a Set
 * method. Those methods switch which ground piece the pooled ground spawner may emit and start
 * coroutines that turn DistanceSpawner components on or off. Most of these coroutines wait for the
 * public StationShown, StationCreated and StationArivvedCenter flags, which other code sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.InfiniteRunnerEngine;

public class SpawnerManager : MonoBehaviour
{
    public GameObject GroundSpawner;
    public GameObject ToshiBuildingSpawner;
    public GameObject TrainSpawner;
    public GameObject StationRoofSpawner;
    public GameObject StationBuildingSpawner;
    public GameObject InakaHouseSpawner;
    public GameObject ToshiHouseSpawner;
    public GameObject JKSpawner;
    const int TeachingStationLength = 3;
    /// <summary>
    /// Each threshold is the ground count at which a level starts, offset by TeachingStationLength.
    /// With the initial values 2, 3, 12, 13, 16, 17 and 26, a count of 14 falls in [13,16) and so
    /// maps to level 4.
    /// </summary>
    int DefaultLevel0_Station = -1 + TeachingStationLength;
    int DefaultLevel1_LeaveStation = 0 + TeachingStationLength;
    int DefaultLevel2_InakaMichi = 9 + TeachingStationLength;
    int DefaultLevel3_EnterStation = 10 + TeachingStationLength;
    int DefaultLevel4_Station = 13 + TeachingStationLength;
    int DefaultLevel5_LeaveStation = 14 + TeachingStationLength;
    int DefaultLevel6_ToshiMichi = 23 + TeachingStationLength;
    /// <summary>
    /// Starts at -1 so the first LevelChange call never matches it and always runs its switch.
    /// </summary>
    int iCurrentLevel = -1;

    public GameObject EkiGround;
    public GameObject MichiGround;
    bool RandomStartWithToshi = false;
    bool bHasLooped = false;

    public bool StationCreated = false;
    public bool StationShown = false;
    public bool StationArivvedCenter = false;
    const float ConstDelayTime = 3.0f;

    public bool isInToshi = false;

    void Awake()
    {
       
    }
    // Use this for initialization
    void Start()
    {
        if (GroundSpawner == null || ToshiBuildingSpawner == null || TrainSpawner == null || StationRoofSpawner == null || StationBuildingSpawner == null || InakaHouseSpawner == null || ToshiHouseSpawner == null || JKSpawner == null)
        {
            Debug.LogError("Undefined Spawner.");
        }
        // The int overload of Random.Range excludes its maximum, so it returns -1 or 0, which
        // gives an even chance of starting at the city side.
        RandomStartWithToshi = (Random.Range(-1, 1) < 0);
    }

    // Update is called once per frame
    void Update()
    {
        // A wrapped count of 0 matches no other branch. Before the first loop nothing happens
        // here; after it, entering a station is triggered directly without going through
        // LevelChange, so iCurrentLevel is left unchanged.
        if (GetGroundCount() == 0 && bHasLooped)
        {
            SetEnteringStation();
        }
        else if (GetGroundCount() > 0 && GetGroundCount() < DefaultLevel0_Station && iCurrentLevel != 0)
        {
            LevelChange(0);
        }
        else if (GetGroundCount() >= DefaultLevel0_Station && GetGroundCount() < DefaultLevel1_LeaveStation)
        {
            LevelChange(1);
        }
        else if (GetGroundCount() >= DefaultLevel1_LeaveStation && GetGroundCount() < DefaultLevel2_InakaMichi)
        {
            LevelChange(2);
        }
        else if (GetGroundCount() >= DefaultLevel2_InakaMichi && GetGroundCount() < DefaultLevel3_EnterStation)
        {
            LevelChange(3);
        }
        else if (GetGroundCount() >= DefaultLevel3_EnterStation && GetGroundCount() < DefaultLevel4_Station)
        {
            LevelChange(4);
        }
        else if (GetGroundCount() >= DefaultLevel4_Station && GetGroundCount() < DefaultLevel5_LeaveStation)
        {
            LevelChange(5);
        }
        else if (GetGroundCount() >= DefaultLevel5_LeaveStation && GetGroundCount() < DefaultLevel6_ToshiMichi)
        {
            LevelChange(6);
        }

    }

    int GetGroundCount()
    {
        // Taking the count modulo the last threshold keeps every result below
        // DefaultLevel6_ToshiMichi, so the level 6 branch in Update needs no upper check. For
        // example, 30 % 26 = 4.
        return MontaroManager.GroundCount % DefaultLevel6_ToshiMichi;
    }
    void LevelChange(int iLevel)
    {
        // On the first call, a random city start moves the shared count to the level 4 threshold
        // (16 before any loop). The next frame then reads level 5 and continues from there.
        if (RandomStartWithToshi && !bHasLooped)
        {
            MontaroManager.GroundCount = DefaultLevel4_Station;
            RandomStartWithToshi = false;
        }
        // Update calls this every frame, so an unchanged level must return here before any
        // coroutine is started again.
        if (iLevel == iCurrentLevel)
            return;
        iCurrentLevel = iLevel;
        Debug.Log("Current Leve: " + iLevel);
        switch (iLevel)
        {
            case 0:
                // Level 0 starts the station only after a loop, because before that the teaching
                // stretch covers the start.
                if (bHasLooped)
                {
                    SetInStation();
                }
                break;
            case 1:
                SetLeavingStation();
                break;
            case 2:
                SetInInakaMichi();
                break;
            case 3:
                SetEnteringStation();
                break;
            case 4:
                SetInStation();
                break;
            case 5:
                SetLeavingStation();
                break;
            case 6:
                SetInToshiMichi();
                if (!bHasLooped)
                {
                    // On the first city road, every threshold and the shared count move by
                    // TeachingStationLength, so the wrapped position stays in level 6. A count of
                    // 17 becomes 20, which lies in the new range [20,29).
                    DefaultLevel0_Station += TeachingStationLength;
                    DefaultLevel1_LeaveStation += TeachingStationLength;
                    DefaultLevel2_InakaMichi += TeachingStationLength;
                    DefaultLevel3_EnterStation += TeachingStationLength;
                    DefaultLevel4_Station += TeachingStationLength;
                    DefaultLevel5_LeaveStation += TeachingStationLength;
                    DefaultLevel6_ToshiMichi += TeachingStationLength;
                    MontaroManager.GroundCount += TeachingStationLength;
                    bHasLooped = true;
                }
                break;
            default:
                break;
        }

    }
    void SetLeavingStation()
    {
        StartCoroutine(DelayToStopStationRoof());
    }
    void SetEnteringStation()
    {
        // The gap between JKSpawner spawns shrinks to 0.01 to 1 unit here, and SetInStation widens
        // it again to 1 to 10.
        JKSpawner.GetComponent<DistanceSpawner>().MinimumGap = 0.01f * Vector3.right;
        JKSpawner.GetComponent<DistanceSpawner>().MaximumGap = 1.0f * Vector3.right;
        StartCoroutine(DelayToStopHouse());
    }
    void SetInStation()
    {
        JKSpawner.GetComponent<DistanceSpawner>().MinimumGap = 1.0f * Vector3.right;
        JKSpawner.GetComponent<DistanceSpawner>().MaximumGap = 10.0f * Vector3.right;
        SetGroundElmentEnable(EkiGround);
        StartCoroutine(DelayToSpawnStationRoof());
    }
    void SetInInakaMichi()
    {
        SetGroundElmentEnable(MichiGround);
        StartCoroutine(DelayToSpawnInakaHouse());
    }


    void SetInToshiMichi()
    {
        SetGroundElmentEnable(MichiGround);
        StartCoroutine(DelayToSpawnToshiHouse());
        StartCoroutine(DelayToSpawnToshiBuilding());
    }

    /// <summary>
    /// Enables only the pool entries whose prefab name equals the given object's name and disables
    /// all others, so the ground spawner emits just that piece.
    /// </summary>
    void SetGroundElmentEnable(GameObject gameObject)
    {
        foreach (MultipleObjectPoolerObject objectToPool in GroundSpawner.GetComponent<MultipleObjectPooler>().Pool)
        {
            if (objectToPool.GameObjectToPool.name == gameObject.name)
                objectToPool.Enabled = true;
            else
                objectToPool.Enabled = false;
        }

    }
    /// <summary>
    /// Polls once a second until StationShown is set. The roof spawner then starts after 2 seconds
    /// during a rush and 3.2 seconds otherwise.
    /// </summary>
    IEnumerator DelayToSpawnStationRoof()
    {
        while (!StationShown)
        {
            yield return new WaitForSeconds(1.0f);
        }
        isInToshi = false;
        yield return new WaitForSeconds(2.0f * ((MontaroManager.OnRush == false) ? 1.6f : 1.0f));
        StationRoofSpawner.GetComponent<DistanceSpawner>().Spawning = true;
    }
    IEnumerator DelayToSpawnInakaHouse()
    {
        while (!StationShown)
        {
            yield return new WaitForSeconds(1.0f);

        }
        isInToshi = false;
        yield return new WaitForSeconds(1.0f * ((MontaroManager.OnRush == false) ? 1.6f : 1.0f));
        InakaHouseSpawner.GetComponent<DistanceSpawner>().Spawning = true;
    }
    IEnumerator DelayToSpawnToshiHouse()
    {
        while (!StationShown)
        {
            yield return new WaitForSeconds(1.0f);

        }
        isInToshi = true;
        yield return new WaitForSeconds(1.0f * ((MontaroManager.OnRush == false) ? 1.6f : 1.0f));
        ToshiHouseSpawner.GetComponent<DistanceSpawner>().Spawning = true;
    }
    /// <summary>
    /// Keeps the roof spawner running until StationCreated is set, checking every 0.1 seconds.
    /// </summary>
    IEnumerator DelayToStopStationRoof()
    {
        while (!StationCreated)
        {
            yield return new WaitForSeconds(0.1f);
        }
        StationRoofSpawner.GetComponent<DistanceSpawner>().Spawning = false;
    }

    /// <summary>
    /// After half a second, stops every scenery spawner started on the road levels, leaving the
    /// approach to the station clear.
    /// </summary>
    IEnumerator DelayToStopHouse()
    {
        yield return new WaitForSeconds(0.50f);
        InakaHouseSpawner.GetComponent<DistanceSpawner>().Spawning = false;
        ToshiHouseSpawner.GetComponent<DistanceSpawner>().Spawning = false;
        ToshiBuildingSpawner.GetComponent<DistanceSpawner>().Spawning = false;
        TrainSpawner.GetComponent<DistanceSpawner>().Spawning = false;
    }

    /// <summary>
    /// City buildings and trains begin only once StationArivvedCenter is set. This runs alongside
    /// the city house coroutine started in the same call.
    /// </summary>
    IEnumerator DelayToSpawnToshiBuilding()
    {
        while (!StationArivvedCenter)
        {
            yield return new WaitForSeconds(0.5f);

        }
        ToshiBuildingSpawner.GetComponent<DistanceSpawner>().Spawning = true;
        TrainSpawner.GetComponent<DistanceSpawner>().Spawning = true;
    }
    /// <summary>
    /// Leaves the ground spawner active, deactivates the scenery spawners, and does not touch
    /// JKSpawner.
    /// </summary>
    public void DiedStop()
    {
        GroundSpawner.SetActive(true);
        StationRoofSpawner.SetActive(false);
        StationBuildingSpawner.SetActive(false);
        InakaHouseSpawner.SetActive(false);
        ToshiHouseSpawner.SetActive(false);
        ToshiBuildingSpawner.SetActive(false);
        TrainSpawner.SetActive(false);
    }
    /// <summary>
    /// Returns the last ground count that still belongs to the current station level, or -1 outside
    /// levels 0 and 4. Level 4 spans [13,16) before the loop, so it returns 15.
    /// </summary>
    public int GetStationEndingLevel()
    {
        switch (iCurrentLevel)
        {
            case 0:
                return DefaultLevel0_Station - 1;
            case 4:
                return DefaultLevel4_Station - 1;
            default:
                break;
        }
        return -1;
    }
}
