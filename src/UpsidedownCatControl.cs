/*
 * When a Player-tagged collider enters the trigger, plays one random clip from audioClips and sets
 * the player's Fly animation. It then restores gravity 1.6 and throws the player right and up with
 * a spin in a random direction.
 */
using UnityEngine;

public class UpsidedownCatControl : MonoBehaviour
{
    public AudioClip[] audioClips;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // The int overload of Random.Range excludes its maximum, so any index from 0 to
            // Length-1 can be picked.
            AudioSFXControl.PlayAudio(audioClips[Random.Range(0, audioClips.Length)]);
            collision.GetComponent<Animator>().SetBool("Fly", true);
            collision.GetComponent<Rigidbody2D>().gravityScale = 1.6f;
            // The impulse ranges from (2, 3.5) to (3, 3.5); the torque is always 6 with a random
            // sign.
            collision.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(2f, 3f) * 1f, 3.5f), ForceMode2D.Impulse);
            collision.GetComponent<Rigidbody2D>().AddTorque(6f * (Random.Range(-1f, 1f) < 0 ? 1 : -1), ForceMode2D.Impulse);
        }
    }
}
