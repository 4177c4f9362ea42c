/*
 * Times how long the player touches this platform. After more than two seconds of unbroken contact
 * it calls MontaroManager.SetSkipStation, once per platform. On request from
 * OnRoofPresensorControl it widens the PlatformEffector2D arc to 180 degrees. It restores the arc
 * captured in Awake when any collider leaves or the object goes off screen.
 */
using UnityEngine;

public class OnRoofControl : MonoBehaviour
{
    private const float DefaultOnRoofConfirmTime = 2.0f;

    private PlatformEffector2D platformEffector2D;

    private float DefaultSetPlatformEffector2D0Degree;

    private float timePlayerIntoTime;
    private bool bHasIntoRoof;

    private bool bHasSkipStage;

    private void Awake()
    {
        platformEffector2D = GetComponent<PlatformEffector2D>();
        // Captured once, so every reset returns to the component's starting arc.
        DefaultSetPlatformEffector2D0Degree = platformEffector2D.surfaceArc;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        if (!bHasSkipStage && collision.gameObject.CompareTag("Player"))
        {
            // The first contact frame starts the timer, and the skip fires only after more than
            // two seconds; leaving clears the timer, so contact must be unbroken.
            if(!bHasIntoRoof)
            {
                timePlayerIntoTime = Time.time;
                bHasIntoRoof = true;
            }else if(Time.time > timePlayerIntoTime + DefaultOnRoofConfirmTime)
            {
                MontaroManager.SetSkipStation();
                bHasSkipStage = true;
            }
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        platformEffector2D.surfaceArc = DefaultSetPlatformEffector2D0Degree;

        if(collision.gameObject.CompareTag("Player"))
        {
            bHasIntoRoof = false;
        }
    }

    public void SetPlatformEffector2D180Degree()
    {
        platformEffector2D.surfaceArc = 180f;
    }

    private void OnBecameInvisible()
    {
        platformEffector2D.surfaceArc = DefaultSetPlatformEffector2D0Degree;
    }
}
