/*
 * Destroys its GameObject once its world position falls below -7.68 on either the x or the y axis,
 * checked every frame.
 */
using UnityEngine;

public class OutOfBoundsDestory : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(transform.position.x < -7.68f || transform.position.y < -7.68f)
        {
            Destroy(gameObject);
        }
    }
    private void OnBecameInvisible()
    {
    }
}
