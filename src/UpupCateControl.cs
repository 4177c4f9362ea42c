/*
 * Throws a Player-tagged collider that enters the trigger back to the left. Gravity returns to
 * 1.6, an impulse of 4 to 6 leftward and 3.5 upward is applied, and a torque of 6 spins the player
 * in a random direction.
 */
using UnityEngine;

public class UpupCateControl : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            collision.GetComponent<Rigidbody2D>().gravityScale = 1.6f;
            collision.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(4f, 6f) * -1f, 3.5f), ForceMode2D.Impulse);
            collision.GetComponent<Rigidbody2D>().AddTorque(6f * (Random.Range(-1f, 1f) < 0 ? 1 : -1), ForceMode2D.Impulse);
        }
    }
}
