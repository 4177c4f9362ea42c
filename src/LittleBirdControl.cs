/*
 * Controls one bird in a flock made of one parent's children. Grouped birds face a random side,
 * and each bird starts animating after a random delay of up to 1.8 seconds. In Update a calm bird
 * turns Scared as soon as any sibling is scared, and a single or scared bird flies out when an
 * object tagged Manekineko overlaps it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;
public class LittleBirdControl : MonoBehaviour
{


    public bool Single = false;
    public bool Scared = false;
    bool HasFly = false;
    List<GameObject> otherBirds;

    void Awake()
    {

    }


    void Start()
    {

        #region 隨機左右朝向
        if (!Single)
        {
            if (Random.Range(-1f, 1f) > 0)
            {
                this.transform.localScale = new Vector3(-1f, 1f, 1f);
            }
        }
        #endregion

        this.GetComponent<Animator>().enabled = false; //開場些許延遲播放
        otherBirds = new List<GameObject>();
        // The list is built once and includes this bird; destroyed siblings compare equal to null
        // and are skipped in Update.
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            otherBirds.Add(transform.parent.GetChild(i).gameObject);
        }
        StartCoroutine(PlayAnimation());
    }


    void Update()
    {
        if (Scared || HasFly)
            return;

        foreach (GameObject otherBird in otherBirds)
        {
            if (otherBird != null)
            {
                LittleBirdControl control = otherBird.GetComponent<LittleBirdControl>();
                if (control.Scared)
                {
                    Scared = true;
                    return;
                }
            }
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag != "Manekineko")
            return;
        if (HasFly)
            return;
        // Flying out happens once: HasFly blocks repeats here and also ends the sibling checks in
        // Update.
        if (Single || Scared)
        {
            this.GetComponent<MovingObject>().Speed = 0.5f;
            this.GetComponent<MovingObject>().Acceleration = 3f;
            this.GetComponent<Animator>().SetBool("FlyOut", true);
            Scared = true;
            HasFly = true;
        }
    }

    void OnBecameVisible()
    {
        if (!Single)
        {
            // Grouped birds need a BirdsGroupControl on their parent.
            this.transform.parent.GetComponent<BirdsGroupControl>().HasVisible = true;
        }
    }

    IEnumerator PlayAnimation()
    {
        yield return new WaitForSeconds(Random.Range(0f, 1.8f));
        GetComponent<Animator>().enabled = true;
    }
}
