/*
 * Hands out house prefabs in batches once a given house count is reached. Awake copies each
 * inspector setting into a dictionary keyed by its trigger count, skipping null prefabs.
 * GetNextSetCreateHouse moves the matching batch into a shared queue the first time that count is
 * asked for, then dequeues at most houseListCount entries, so prefabs not handed out carry over to
 * later calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class HouseCreateSet
{
    public int CreateOnHouseCount = 0;
    public List<GameObject> HouseSet = null;
}

public class HouseCreateControl : MonoBehaviour
{
    Dictionary<int, List<GameObject>> dicHouseCountAndCreateList;//計算何時需要創造的房子 以及需要創造的房子
    Queue<GameObject> QCreate;
    public List<HouseCreateSet> ListHouseCreateSetting = new List<HouseCreateSet>();

    void Awake()
    {
        dicHouseCountAndCreateList = new Dictionary<int, List<GameObject>>();
        QCreate = new Queue<GameObject>();

        foreach (var item in ListHouseCreateSetting)
        {
            if (item != null)
            {
                // Dictionary.Add throws if two settings share the same CreateOnHouseCount, so each
                // trigger count may appear only once.
                dicHouseCountAndCreateList.Add(item.CreateOnHouseCount, new List<GameObject>());
                foreach (var createItem in item.HouseSet)
                {
                    if (createItem == null)
                        continue;
                    dicHouseCountAndCreateList[item.CreateOnHouseCount].Add(createItem);
                }
            }
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public List<GameObject> GetNextSetCreateHouse(int HouseCount, int houseListCount, object objLockKey)
    {
        lock (objLockKey)
        {
            List<GameObject> list = new List<GameObject>();

            if (dicHouseCountAndCreateList.ContainsKey(HouseCount) && (dicHouseCountAndCreateList[HouseCount].Count > 0))
            {
                List<GameObject> listcreate = dicHouseCountAndCreateList[HouseCount];

                foreach (var item in listcreate)
                {
                    QCreate.Enqueue(item);
                }
                // Removing the key means each batch is queued only once; a later call with the
                // same count only drains what is left in the queue.
                dicHouseCountAndCreateList.Remove(HouseCount);
            }

            // Example: with 5 queued and houseListCount 3, three are returned and two wait for the
            // next call; with houseListCount 0 nothing is dequeued.
            while (QCreate.Count > 0)//避免創造出來的房子不夠
            {
                if (list.Count >= houseListCount)
                    return list;
                list.Add(QCreate.Dequeue());
            }

            return list;
        }
    }

}
