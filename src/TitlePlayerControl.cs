/*
 * Wraps the object from x above 7 back to x -7. At start and on each wrap, it randomly shows the
 * object white or fully transparent, with about even odds.
 */
using UnityEngine;

public class TitlePlayerControl : MonoBehaviour
{
    Color Transparent = new Color(1, 1, 1, 0);
    // Use this for initialization
    void Start()
    {
        GetComponent<SpriteRenderer>().color = Random.Range(-1f, 1f) < 0 ? Transparent : Color.white;
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.x > 7f)
        {
            // The two-argument Vector3 also resets z to 0.
            transform.position = new Vector3(-7f, transform.position.y);
            GetComponent<SpriteRenderer>().color = Random.Range(-1f, 1f) < 0 ? Transparent : Color.white;
        }
    }
}
