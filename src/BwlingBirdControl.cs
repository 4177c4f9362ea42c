/*
 * Launches a bird when the object named "richneko" enters its trigger. It applies an impulse force
 * and torque, optionally with random spread and gravity, then destroys the bird after a delay. A
 * coroutine holds a lock during that delay, so repeat contacts add no more force.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BwlingBirdControl : MonoBehaviour
{
    public float DestoryDelayTime = 2.5f;
    public bool RandomForce = true;
    public Vector2 HitActionDirection;
    public float HitActionRotating = 0f;
    public bool EnableGravity;

    /// <summary>
    /// Base direction, restored after each hit so the random jitter never builds up.
    /// </summary>
    private Vector2 OriginalHitActionDirection;
    private bool timerLock = false;
    private MontaroManager montaroManager;
    // Start is called before the first frame update
    void Start()
    {
        OriginalHitActionDirection = HitActionDirection;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name != "richneko")
            return;

        if(!timerLock)
        {
            if (EnableGravity)
            {
                gameObject.GetComponent<Rigidbody2D>().gravityScale = 1.6f;
            }
            if (RandomForce == true)
            {
                // x varies in [-2, 2] and y in [-0.5, 1]; e.g. a base of (3, 5) with jitter (1.2,
                // 0.3) gives an impulse of (4.2, 5.3).
                HitActionDirection += new Vector2(Random.Range(-2f, 2f), Random.Range(-0.5f, 1f));
                HitActionRotating *= Random.Range(-1f, 1f) > 0f ? 1 : -1;
            }
            gameObject.GetComponent<Rigidbody2D>().AddForce(HitActionDirection, ForceMode2D.Impulse);
            gameObject.GetComponent<Rigidbody2D>().AddTorque(HitActionRotating, ForceMode2D.Impulse);
            HitActionDirection = OriginalHitActionDirection;
            StartCoroutine(Delay(DestoryDelayTime));
        }
    }

    IEnumerator Delay(float time)
    {
        // Set before the first yield, so the lock is already in place when StartCoroutine returns.
        timerLock = true;
        yield return new WaitForSeconds(time);
        timerLock = false;
        Destroy(gameObject);
    }
    // Update is called once per frame
    void Update()
    {
    }
}
