/*
 * Holds a bird's Animator off until its group's MontaroManager trigger flag turns on, then enables
 * it after three seconds; ShowEnd turns it off again. TriggerOn keeps one flag-on period from
 * starting more than one delayed show.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BirdsAnimationControl : MonoBehaviour
{
    public bool Bird1 = true;
    bool HasShow;
    bool TriggerOn;

    private void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Animator>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (MontaroManager.TriggerBird1Group && Bird1 && !HasShow)
        {
            if (!TriggerOn)
            {
                StartCoroutine(ShowOut());
                TriggerOn = true;
            }
        }
        else if (MontaroManager.TriggerBird2Group && !Bird1 && !HasShow)
        {
            if (!TriggerOn)
            {
                StartCoroutine(ShowOut());
                TriggerOn = true;
            }
        }
        else
        {
            // Here the flag is off or the bird has shown, so TriggerOn mirrors the flag; after
            // ShowEnd a flag still on keeps TriggerOn true and blocks a replay until it drops and
            // rises again.
            if (Bird1)
            {
                TriggerOn = MontaroManager.TriggerBird1Group;
            }
            else
            {
                TriggerOn = MontaroManager.TriggerBird2Group;

            }
        }

    }

    public void ShowEnd()
    {
        GetComponent<Animator>().enabled = false;
        HasShow = false;
    }


    IEnumerator ShowOut()
    {
        yield return new WaitForSeconds(3f);
        GetComponent<Animator>().enabled = true;
        HasShow = true;
    }


}
