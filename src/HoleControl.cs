/*
 * Manages a hole in the single ground object named "TheGround". The first time the hole's x falls
 * below 4.2, it pushes every Banana-tagged object lying less than 2.6 to its right a further 2.6
 * to the right. The first Player-tagged entry flips the ground's BoxCollider2D, and the second
 * flips it back. Later entries are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * 黑块处理
 * @param GameObject TheOnlyGround 唯一地面请勿使用，如使用则会关闭BoxCollider2D使地面消失
*/
public class HoleControl : MonoBehaviour {

    private GameObject TheOnlyGround;
    private List<GameObject> Bananas;
    private bool CloseGround;
    private bool OpenGround;
    private GameObject TempGround;
    // Use this for initialization
    void Start () {
        TheOnlyGround = GameObject.Find("TheGround");

    }
	
	// Update is called once per frame
	void Update () {
        // Bananas stays null until the scan runs, so it also serves as the once-only flag.
        if(Bananas == null)
        {
            if (transform.position.x < 4.2f)
            {
                Bananas = new List<GameObject>();
                Bananas.AddRange(GameObject.FindGameObjectsWithTag("Banana"));

                foreach (var item in Bananas)
                {
                    if(item.transform.position.x > transform.position.x)
                    {
                        // For example, with the hole at x 3, a banana at 4 is 1 away and moves to
                        // 6.6. A banana at 6 is 3 away and stays.
                        if (item.transform.position.x - transform.position.x < 2.6f)
                        {
                            item.transform.position = item.transform.position + Vector3.right * 2.6f;
                        }
                    }
                }

            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.gameObject.CompareTag("Player"))
        {
            return;
        }
        // CloseGround marks the first entry and OpenGround the second. Both flips below toggle the
        // current state of the collider instead of setting a fixed value.
        if (!CloseGround && !OpenGround)
        {
            CloseGround = true;
        }
        else
        {
            if (OpenGround)
            {
                return;
            }
            OpenGround = true;
        }

        TheOnlyGround.GetComponent<BoxCollider2D>().enabled = !TheOnlyGround.GetComponent<BoxCollider2D>().enabled;
    }
}
