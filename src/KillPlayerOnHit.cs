/*
 * Kills the player on contact, through either a solid collision or a trigger, using the same
 * checks in both handlers. IsDisabled turns it off entirely, and two flags let rushing or rolling
 * players pass unharmed. When it fires, it calls Die on the player's AnimationControl and plays
 * the clip of an attached AudioSource if there is one.
 */
using UnityEngine;

public class KillPlayerOnHit : MonoBehaviour
{
    public bool OnRushAlsoTrigger = true;
    public bool OnRollingAlsoTrigger = true;
    public bool IsDisabled = false;


    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !IsDisabled)
        {
            // A rushing player is spared only when OnRushAlsoTrigger is false; otherwise the
            // rolling check still runs.
            if (MontaroManager.OnRush && !OnRushAlsoTrigger)
            {
                return;
            }
            if (collision.gameObject.GetComponent<AnimationControl>().Rolling && !OnRollingAlsoTrigger)
                return;
            collision.gameObject.GetComponent<AnimationControl>().Die();
            if (GetComponent<AudioSource>() != null)
            {
                AudioSFXControl.PlayAudio(GetComponent<AudioSource>().clip);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !IsDisabled)
        {

            if (MontaroManager.OnRush && !OnRushAlsoTrigger)
            {
                return;
            }
            if (collision.gameObject.GetComponent<AnimationControl>().Rolling && !OnRollingAlsoTrigger)
                return;
            collision.gameObject.GetComponent<AnimationControl>().Die();
            if (GetComponent<AudioSource>() != null)
            {
                AudioSFXControl.PlayAudio(GetComponent<AudioSource>().clip);
            }
        }
    }

}
