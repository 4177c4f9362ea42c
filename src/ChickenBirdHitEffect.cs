using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChickenBirdHitEffect : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(FadeOut());
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator FadeOut()
    {
        for (int i = 0; true; i++)
        {
            if (GetComponent<SpriteRenderer>().color.a == 0f)
                break;

            // Alpha drops 1/16 every 0.05 s, so it hits exactly 0 after 16 steps (about 0.8 s) and
            // the check above ends the loop.
            GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, (16 - i) / 16f);

            yield return new WaitForSeconds(0.05f);
        }
    }
}
