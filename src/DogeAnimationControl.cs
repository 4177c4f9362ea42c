/*
 * Freezes a looping animation at a random point: once the frame passed in through SetCurrentFrame
 * reaches a threshold of 0–4, picked on the first Update, the Animator is disabled. Becoming
 * visible re-enables it with "Play" set. HasStop is never cleared, so the freeze happens once.
 */
using UnityEngine;

public class DogeAnimationControl : MonoBehaviour {

    // Use this for initialization
    private int CurrentFrame = -1;
    private int RandomStopFram = -1;
    private bool HasStop = false;
    void Start () {
		
	}

    // Update is called once per frame
    void Update () {
        // -1 means no threshold yet. The integer Random.Range(0, 5) yields 0–4, never -1, so the
        // threshold is picked only once.
        if(RandomStopFram == -1)
        {
            RandomStopFram = Random.Range(0,5);
        }

        if (!HasStop && CurrentFrame >= RandomStopFram)
        {
            if ( GetComponent<Animator>())
            {
                GetComponent<Animator>().enabled = false;
                HasStop = true;
            }

        }


    }
    private void OnBecameVisible()
    {
        GetComponent<Animator>().enabled = true;
        GetComponent<Animator>().SetBool("Play", true);
    }
    public void SetCurrentFrame(int iFrame)
    {
        CurrentFrame = iFrame;
    }
}
