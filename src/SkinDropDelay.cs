/*
 * Makes a falling skin pause and then drop. ToDrop stops its Rigidbody2D and removes gravity. A
 * coroutine then restores gravity after DelayTime and plays the object's AudioSource clip half a
 * DelayTime later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkinDropDelay : MonoBehaviour
{
    public float DelayTime = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ToDrop()
    {
        this.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
        StartCoroutine(DelayToDrop());
    }

    IEnumerator DelayToDrop()
    {
        yield return new WaitForSeconds(DelayTime);
        this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 2.6f;
        // With DelayTime at 0.1, the drop starts at 0.1 s and the sound plays at 0.15 s.
        yield return new WaitForSeconds(DelayTime * 0.5f);
       
        if(this.GetComponent<AudioSource>() != null)
        {
            AudioSFXControl.PlayAudio(this.GetComponent<AudioSource>().clip);
        }
    }
}
