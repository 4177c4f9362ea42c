/*
 * A trigger that, when the player enters, tells the OnRoofControl on its parent to widen the
 * platform arc to 180 degrees; the parent must carry that component.
 */
using UnityEngine;

public class OnRoofPresensorControl : MonoBehaviour
{
    private void Awake()
    {
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            Debug.Log("SetPlatformEffector2D to 180Degree!");
            gameObject.transform.parent.gameObject.GetComponent<OnRoofControl>().SetPlatformEffector2D180Degree();
        }
    }
}
