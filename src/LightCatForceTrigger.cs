/*
 * Knocks an animal or cat away once the player touches it. It picks a flying skin and spin
 * direction, adds an impulse and a torque, and destroys the object after DestoryDelayTime. Crows
 * are the exception: their KillPlayerOnHit is switched off while flung, then re-armed, stopped and
 * kept instead of destroyed. Chickens and grouped birds also raise static MontaroManager flags so
 * whole groups react, and hit sounds play all at once, staggered, or one at random.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightCatForceTrigger : MonoBehaviour
{
    public Vector2 HitActionDirection;
    public float HitActionRotating = 0f;
    public bool EnableGravity = false;
    public bool EnableOnlyWhenOnRush = false;
    public bool RandomForce = true;
    public bool ChangeSkin = true;
    public bool IsChicken = false;
    public bool IsCrow = false;
    public bool IsBird1 = false;
    public bool IsBird2 = false;
    public bool IsLightCat = false;
    public float DestoryDelayTime = 0.3f;
    public bool PlayAllSFX = true;
    public AudioClip[] hitAudioSFXClip;
    public GameObject HitEffect;
    /// <summary>
    /// Holds the inspector direction, so the random offsets added on each hit do not build up
    /// across hits.
    /// </summary>
    Vector2 OriginalHitActionDirection;

    private bool timerLock = false;
    bool hasTrigger = false;
    GameObject Player;
    Animator animator;

    void Awake()
    {

    }

    void Start()
    {
        OriginalHitActionDirection = HitActionDirection;
        animator = GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // hasTrigger makes each object react once; only the crow path in DelayAndDestory clears it
        // again.
        if (!other.gameObject.CompareTag("Player") || (EnableOnlyWhenOnRush && !MontaroManager.OnRush) || hasTrigger)
            return;
        hasTrigger = true;
        Player = other.gameObject;

        #region 改變貼圖
        if (ChangeSkin)
        {
            if (IsBird1 || IsBird2)//小鳥飛出去
            {
                // Multiplying by a random +1 or -1 flips the spin direction with even odds while
                // keeping its size.
                HitActionRotating *= Random.Range(-1f, 1f) > 0 ? 1 : -1;
                // The integer Random.Range excludes its upper bound, so the skin is 1 to 4.
                int num = Random.Range(1, 5);
                animator.SetInteger("Skin", num);
                if (GetComponent<LittleBirdControl>() != null)
                    GetComponent<LittleBirdControl>().Scared = true;
            }
            else if (IsChicken)//小雞飛走
            {
                HitActionRotating *= Random.Range(-1f, 1f) > 0 ? 1 : -1;
                animator.SetBool("Flying", true);
            }
            else if (IsCrow)//烏鴉
            {
                GetComponent<KillPlayerOnHit>().IsDisabled = true;
                HitActionRotating *= Random.Range(-1f, 1f) > 0 ? 1 : -1;
                animator.SetInteger("Skin", 1);
            }
            else//其他
            {
                animator.SetBool("Flying", true);
                // Gives 1 to 3, so the default case with the error log is not reached.
                int num = Random.Range(1, 4);
                animator.SetInteger("Skin", num);
                switch (num)
                {
                    case 1:
                    case 2:
                        HitActionRotating *= Random.Range(-1f, 1f) > 0 ? 1 : -1;
                        break;
                    case 3:
                        HitActionRotating = 0f;
                        break;
                    default:
                        Debug.LogError("Undefined skin number!");
                        break;
                }
            }
        }
        #endregion

        if (timerLock)
            return;
        if (EnableGravity)
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 1.6f;
        if (RandomForce)
        {
            // Example: a set direction of (5, 3) plus an offset of (1.2, -0.3) gives (6.2, 2.7); x
            // varies from -2 to 2 and y from -0.5 to 1.
            HitActionDirection += new Vector2(Random.Range(-2f, 2f), Random.Range(-0.5f, 1f));
            if (IsBird1 || IsBird2 || IsCrow)
            {
                // Birds and crows also take on the player's velocity, so they are thrown along the
                // player's path.
                HitActionDirection += Player.GetComponent<Rigidbody2D>().velocity;
            }
        }
        if (IsLightCat)
            gameObject.transform.parent.GetComponent<Animator>().enabled = false; //光貓的Animator是掛在parent上 因為光貓身上還要掛別的Animator
        gameObject.GetComponent<Rigidbody2D>().AddForce(HitActionDirection, ForceMode2D.Impulse);
        gameObject.GetComponent<Rigidbody2D>().AddTorque(HitActionRotating, ForceMode2D.Impulse);
        // Restored right after use, so the next hit starts from the inspector value.
        HitActionDirection = OriginalHitActionDirection;
        StartCoroutine(DelayAndDestory(DestoryDelayTime)); //消失

        #region 群體動物控制
        if (IsChicken)
        {
            MontaroManager.TriggerChickenGroup = true;
        }
        else if (IsBird1 && !GetComponent<LittleBirdControl>().Single)
        {
            MontaroManager.TriggerBird1Group = true;
        }
        else if (IsBird2 && !GetComponent<LittleBirdControl>().Single)
        {
            MontaroManager.TriggerBird2Group = true;
        }
        #endregion

        // Moves the sprite to a sorting layer drawn in front of the player while it flies off.
        GetComponent<SpriteRenderer>().sortingLayerName = "Something in Front of Player";

        #region 聲音及特效
        if (PlayAllSFX)
        {
            // Chickens and crows stagger their clips by 0.05 s and 0.1 s; other animals play every
            // clip at once.
            if (IsChicken)
            {
                StartCoroutine(DelaySFX(0.05f));
            }
            else if (IsCrow)
            {
                StartCoroutine(DelaySFX(0.1f));
            }
            else
            {
                foreach (AudioClip item in hitAudioSFXClip)
                {
                    AudioSFXControl.PlayAudio(item);
                }
            }

        }
        else if (hitAudioSFXClip.Length > 0)
        {
            // The integer Random.Range excludes Length, so any clip index can be chosen; an empty
            // array plays nothing.
            AudioSFXControl.PlayAudio(hitAudioSFXClip[Random.Range(0, hitAudioSFXClip.Length)]);
        }
        if (HitEffect != null)
        {
            if (IsBird1 || IsBird2)
            {
                GameObject obj = Instantiate(HitEffect);
                // Bird hit effects are spawned at half scale.
                obj.transform.localScale = new Vector3(0.5f, 0.5f);
                obj.transform.position = gameObject.transform.position;
            }
            else
            {
                GameObject obj = Instantiate(HitEffect);
                obj.transform.position = gameObject.transform.position;
            }
        }
        #endregion
    }

    private IEnumerator DelayAndDestory(float time)
    {
        // timerLock stays set for the whole wait before the object is destroyed or reset.
        timerLock = true;
        yield return new WaitForSeconds(time);
        timerLock = false;
        if (!IsCrow)
            Destroy(gameObject);
        else
        {
            // The crow is re-armed: it can hurt the player again, stops moving and spinning, loses
            // gravity, and can be hit again now that hasTrigger is false.
            GetComponent<KillPlayerOnHit>().IsDisabled = false;
            GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            GetComponent<Rigidbody2D>().angularVelocity = 0;
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 0f;
            hasTrigger = false;
        }


    }
    private IEnumerator DelaySFX(float time)
    {
        // Waits after each clip, including the last, so the clips play at fixed intervals.
        foreach (AudioClip item in hitAudioSFXClip)
        {
            AudioSFXControl.PlayAudio(item);
            yield return new WaitForSeconds(time);
        }
    }
    void Update()
    {

    }


}
