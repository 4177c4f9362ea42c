/*
 * Spawns the Dust prefabs and plays them at child anchors whose names start with DustAnchorName.
 * On the player, Update fires once each time the player lands, meaning it is grounded with
 * vertical speed within ±0.01. The ArrivedGround flag resets whenever that condition fails. On
 * other objects, the first Player-tagged trigger entry fires it, and HasCreatedDust blocks later
 * entries. BurstDust instantiates the prefabs, and SetCreateDust pairs each copy with the anchor
 * of the same index before playing it.
 */
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;

/**
 * 挂载到Player时落地会有撞击粒子效果，非Player时玩家进入碰撞器会触发粒子效果
 * 预制体Dust被创建在名称以DustAnchorName开头的子节点位置
 * @param List<GameObject> ListDust 需要生成的Dust预制体
*/
public class CreateDust : MonoBehaviour {
    public string DustAnchorName = "Dust";
    public List<GameObject> ListDust;
    private List<GameObject> listToCreate;
    private List<GameObject> listDust;
    private Animator animator;
    public bool isPlayer;
	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
        if(isPlayer)
        {
            // The ±0.01 band treats near-zero vertical speed as standing. Grounded alone would
            // also be true during small bounces.
            if (animator.GetBool("Grounded") && GetComponent<RigidbodyInterface>().Velocity.y >= -0.01f && GetComponent<RigidbodyInterface>().Velocity.y <=0.01f)
            {
                if (!ArrivedGround)
                {
                    SetCreateDust();
                    ArrivedGround = true;
                }
            }
            else
            {
                ArrivedGround = false;
            }
        }
        
	}
    private bool HasCreatedDust;
    private void OnTriggerEnter2D(Collider2D collision)
    {

        if((! isPlayer )&& collision.tag == "Player" && ! HasCreatedDust)
        {
            SetCreateDust();
        }

    }

    private bool ArrivedGround;
    private void BurstDust()
    {
        listToCreate = new List<GameObject>();
        for (int i = 0; i < ListDust.Count; i++)
        {
            // Null entries are skipped, so copy i pairs with anchor i only in order of the
            // non-null prefabs.
            if (ListDust[i] == null)
            {
                continue;
            }
            GameObject go = Instantiate(ListDust[i]);
            // Each copy gets OutOfBoundsDestory, so repeated bursts do not accumulate.
            go.AddComponent<OutOfBoundsDestory>();
            listToCreate.Add(go);
        }

    }
    private void SetCreateDust()
    {
        BurstDust();
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            GameObject go = gameObject.transform.GetChild(i).gameObject;
            if (go.name.StartsWith(DustAnchorName))
            {
                list.Add(go);
            }
        }

        // Needs at least as many matching children, in child order, as non-null prefabs, because
        // list[i] is indexed by copy.
        for (int i = 0; i < listToCreate.Count; i++)
        {
            if(isPlayer)
            {
                //side player paly
                listToCreate[i].transform.position = list[i].transform.position + Vector3.right * 0.3f;
            }
            else
            {
                listToCreate[i].transform.position = list[i].transform.position;
            }
            
        }
        foreach (var item in listToCreate)
        {
            // Every Dust prefab must carry a DustControl, which chooses between its particle
            // system and its Animation.
            item.GetComponent<DustControl>().PlayDustBurst();

        }
        HasCreatedDust = true;
    }

}
