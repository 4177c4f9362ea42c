using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChickenSingle : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // About half the chickens are mirrored at random.
        if (Random.Range(-1f, 1f) > 0)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        // The animator stays off for a random 0–1.8 s so the chickens don't animate in step.
        GetComponent<Animator>().enabled = false;
        StartCoroutine(PlayAnimation());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator PlayAnimation()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 1.8f));
        GetComponent<Animator>().enabled = true;
    }
}
