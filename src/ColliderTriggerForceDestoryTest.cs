/*
 * Knocks this object away when a Player-tagged collider enters, then destroys it after
 * DestoryDelayTime. The entry handler can slow the player's Animator and turn on gravity for this
 * object. It applies an impulse force and torque to this object's Rigidbody2D, optionally with a
 * random offset, and plays a random clip. It also starts two coroutines: PlayerSlow restores the
 * animation speed, and Delay holds timerLock, costs a life when not on rush, and finally destroys
 * the object. Repeated entries are ignored while timerLock is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/**
 * 当玩家进入此碰撞器范围将会进行一个力的冲击并且销毁游戏本体
 *@param UnityEngine.Vector2 HitActionDirection 冲击的方向
 *@param float  HitActionRotating 冲击的旋转力度
*/
public class ColliderTriggerForceDestoryTest : MonoBehaviour
{
    public Vector2 HitActionDirection;
    public float HitActionRotating;
    public bool RandomForce = true;
    public float DestoryDelayTime=0.3f;
    public bool HitSlowDown= true;
    public bool EnableGravity = false;
    public bool EnableOnlyWhenOnRush = false;

    /// <summary>
    /// Copy of the inspector direction taken in Start, so the random offset added on each hit can
    /// be undone afterwards.
    /// </summary>
    private Vector2 OriginalHitActionDirection;
    private bool timerLock = false;
    private GameObject Player;
    // Use this for initialization
    void Start()
    {
        Debug.Log("name: " + gameObject.name);
        OriginalHitActionDirection = HitActionDirection;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {

        if(! other.gameObject.CompareTag("Player"))
        {
            return;
        }
        // Player is stored before the rush and lock checks, so Delay and PlayerSlow always read
        // the latest Player-tagged collider that entered.
        Player = other.gameObject;

        if(EnableOnlyWhenOnRush && ! MontaroManager.OnRush)
        {
            return;
        }

        if (timerLock)
        {
            return;
        }
        if (HitSlowDown)
        {
            Player.GetComponent<Animator>().speed = 0.5f;
        }
        if(EnableGravity)
        {
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 1.6f;
        }
        if (RandomForce)
        {
            HitActionDirection += new Vector2(Random.Range(-2f, 2f), Random.Range(-0.5f, 1f));
            // Only the sign is randomised, and the value is not restored afterwards. Each hit
            // therefore keeps the magnitude and may flip the previous sign.
            HitActionRotating = HitActionRotating * (Random.Range(-1f, 1f) > 0 ? 1 : -1);
        }

        gameObject.GetComponent<Rigidbody2D>().AddForce(HitActionDirection, ForceMode2D.Impulse);
        gameObject.GetComponent<Rigidbody2D>().AddTorque(HitActionRotating, ForceMode2D.Impulse);
        //Play Audio on AudioSFXControl If assigned.
        if (audioClips.Length > 0)
        {
            // The integer overload of Random.Range excludes the upper bound, so every clip index
            // from 0 to Length-1 can be chosen.
            AudioSFXControl.PlayAudio(audioClips[Random.Range(0, audioClips.Length)]);
        }

        HitActionDirection = OriginalHitActionDirection;
        // The slow-down lasts at most 0.3 s. A delay of 1.0 gives 0.3, while 0.2 stays 0.2.
        StartCoroutine(PlayerSlow(DestoryDelayTime > 0.3f ? 0.3f : DestoryDelayTime));
        StartCoroutine(Delay(DestoryDelayTime));

    }

    IEnumerator PlayerSlow(float time)
    {
        yield return new WaitForSeconds(time);
        if (Player != null)
        {

            Player.GetComponent<Animator>().speed = 1f;

        }
    }
    IEnumerator Delay(float time)
    {
        // StartCoroutine runs this body synchronously up to the first yield. The lock is therefore
        // set before OnTriggerEnter2D returns.
        timerLock = true;
        var jumper = Player.gameObject.GetComponent<MoreMountains.InfiniteRunnerEngine.Jumper>();
        if (jumper != null)
        {
            if (! MontaroManager.OnRush)
            {
                // A life is taken only outside rush mode. The jumper's start x is then moved to
                // the position MontaroManager computes for the new life count.
                MontaroManager.MontarLive -= 1;
                jumper.SetInitialPosition(new Vector2(MontaroManager.GetPostionXByLive(), Player.transform.position.y));
            }
            
        }
        yield return new WaitForSeconds(time);
        timerLock = false;
        Destroy(gameObject);

    }


    // Update is called once per frame
    void Update()
    {

    }

    public AudioClip[] audioClips;
}
