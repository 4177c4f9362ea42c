/*
 * In Start, rolls CreateOddsPercentage and, on success, instantiates FakeGroundForHole with an
 * OutOfBoundsDestory. The copy is parented here at a randomly chosen child whose name starts with
 * HoleName, shifted by a random offset within ±RandomPositionRange on each axis. HoleTrigger is
 * called from elsewhere and flips this object's BoxCollider2D on or off on each call.
 */
using System.Collections.Generic;
using UnityEngine;
/**
 * 可以在指定范围生成指定预制体
 * 预制体必须存在销毁脚本或运动脚本
 * 测试通过-
 * @param GameObject FakeGroundForHole 生成的预制体
 * @param string HoleName Transform名 需要生成的预制体位于含有此名称的Transform的坐标中。
 * @paray Vector3 RandomPositionRange 生成预制体的随机坐标往外扩展的范围
*/
public class CreateHole : MonoBehaviour
{
    public GameObject FakeGroundForHole;
    public string HoleName = "Hole";
    public Vector3 RandomPositionRange;
    public int CreateOddsPercentage = 100;
    private GameObject HoleToCreate;
    // Use this for initialization
    void Start()
    {
        SetCreateObjectPosition();
    }

    private bool bHasSetCreateObjectPosition;
    private void CopyOGamebject()
    {
        GameObject go = Instantiate(FakeGroundForHole);
        go.AddComponent<OutOfBoundsDestory>();
        HoleToCreate = go;

    }

    private void SetCreateObjectPosition()
    {
        // Random.Range(0, 100) returns 0–99, and the roll is skipped only when it exceeds the
        // percentage. A value of 100 always spawns, 50 spawns on rolls 0–50 (51%), and 0 spawns
        // only on a roll of 0.
        if (Random.Range(0, 100) > CreateOddsPercentage)
        {
            return;
        }
        CopyOGamebject();
        List<GameObject> list = new List<GameObject>();


        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            GameObject go = gameObject.transform.GetChild(i).gameObject;
            if (go.name.StartsWith(HoleName))
            {
                list.Add(go);
            }
        }
        if (list.Count < 1)
        {
            Debug.LogWarning("No hole name: \"" + HoleName + "\" exist!");
            return;
        }
        // The integer overload of Random.Range excludes the upper bound, so any matching child can
        // be picked.
        int RandomElement = Random.Range(0, list.Count);
        HoleToCreate.transform.parent = transform;
        HoleToCreate.transform.position = list[RandomElement].transform.position + new Vector3(
            Random.Range(-RandomPositionRange.x, RandomPositionRange.x),
                Random.Range(-RandomPositionRange.y, RandomPositionRange.y),
                    Random.Range(-RandomPositionRange.z, RandomPositionRange.z)

            );
    }

    // Update is called once per frame
    void Update()
    {
    }
    private void OnBecameInvisible()
    {
        bHasSetCreateObjectPosition = false;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {



    }
    private bool HasDisableGroundAndUseFakeGroundOnly;
    public void HoleTrigger()
    {
        // The first call disables the collider, so only the fake ground remains solid. The next
        // call re-enables it, and so on alternately.
        if (!HasDisableGroundAndUseFakeGroundOnly)
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            HasDisableGroundAndUseFakeGroundOnly = true;
        }
        else
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = true;
            HasDisableGroundAndUseFakeGroundOnly = false;
        }

    }

}
