/*
 * When the player enters its trigger, sets the animator's Jump bool and plays an attached
 * AudioSource's clip, if present.
 */
using UnityEngine;

public class LightCatControl : MonoBehaviour
{


    void Start()
    {

    }


    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            GetComponent<Animator>().SetBool("Jump", true);
            if (GetComponent<AudioSource>() != null)
            {
                AudioSFXControl.PlayAudio(GetComponent<AudioSource>().clip);
            }
        }
    }
}
