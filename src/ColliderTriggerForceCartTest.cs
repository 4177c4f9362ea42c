/*
 * Knocks an object away when the Player touches it, then restores it after RecycleDelayTime so it
 * can be used again. Outside rush, an object with EnableOnlyWhenOnRush acts as a hazard: a cart
 * kills the player, sets the light-cat flag, unlocks an achievement and skips the knock-back.
 * Otherwise the player's animation may slow to half speed, and the body gets a randomized impulse
 * and torque, optional gravity and trigger box children. Two coroutines then restore the animator
 * speed and, later, reset the physics, rotation and, for carts, position and children. timerLock
 * blocks new hits until that reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine.SceneManagement;
using Spine.Unity;

//碰撞到指定的區域後物件作用方式和力道
public class ColliderTriggerForceCartTest : MonoBehaviour
{
    public bool RandomForce = true;
    public Vector2 RandomForceMin = new Vector2(-2, -0.5f);
    public Vector2 RandomForceMAX = new Vector2(2, 1);

    //判斷為車子以決定是否需要特別移動 Child
    public bool isCart = true;
    public float RecycleDelayTime = 10;

    //撞到後是否會死亡
    public bool HitAndDie = true;

    //撞到是否會使動畫減速
    public bool HitAndSlowDown = true;

    /// <summary>
    /// Name of the child that both the trigger loop and ResetChild look up.
    /// </summary>
    private const string DefaultBoxObjectName = "montaro_Box";

    //判斷是否為車體本身
    public bool isBox = false;
    public Vector2 HitActionDirection;
    public float HitActionRotating;
    public bool EnableGravity;
    public bool EnableOnlyWhenOnRush;
    //主要用來確認是否被角色觸發
    public bool HasHitByPlayer;

    /// <summary>
    /// Keeps the inspector direction so that each hit's random offset is applied once and then
    /// undone.
    /// </summary>
    private Vector2 OriginalHitActionDirection;

    //避免太近投放時會有連動性主物件因循環碰撞controller而造成的多次判定
    private bool timerLock = false;

    private GameObject Player;
    private Jumper jumper;
    private void Awake()
    {

    }
    // Start is called before the first frame update
    void Start()
    {
        OriginalHitActionDirection = HitActionDirection;
    }
    /// <summary>
    /// Public so that a box child can pass its contact to the parent; the parent's own timerLock
    /// still gates that call.
    /// </summary>
    public  void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player") && !timerLock)
        {
            HasHitByPlayer = true;

            if (isBox && MontaroManager.OnRush)
            {
                // During rush, the same contact is also passed to the ColliderTriggerForceCartTest
                // on the parent.
                gameObject.transform.parent.GetComponent<ColliderTriggerForceCartTest>().OnTriggerEnter2D(other);
            }

            Player = other.gameObject;

            jumper = Player.gameObject.GetComponent<MoreMountains.InfiniteRunnerEngine.Jumper>();

            {
                // Outside rush, the contact ends here. Only carts react, and only while the player
                // is not already dying.
                if (EnableOnlyWhenOnRush && (MontaroManager.OnRush == false)) 
                {
                    if (isCart)
                    {
                        Animation EffectAniming = transform.parent.GetComponent<Animation>();
                        if (EffectAniming != null)
                        {
                            EffectAniming.Play();
                        }

                        Debug.Log("CartHit!");

                        if (Player.GetComponent<AnimationControl>().Dying == false)
                        {
                            // The setting is turned on and copied to the save object only once;
                            // later hits find it already true.
                            if (!SettingData.bLightCatEnable)
                            {
                                SettingData.bLightCatEnable = true;
                                MontaroManager.SaveObject.bLightCatEnable = SettingData.bLightCatEnable;
                            }

                            if (GGManager.GetSteamAchievementStatus("NEW_ACHIEVEMENT_1_1") == false)
                            {
                                GGManager.UnlockSteamAchievement("NEW_ACHIEVEMENT_1_1");
                            }

                            Player.GetComponent<AnimationControl>().Die();

                            if (GetComponent<AudioSource>() != null)
                            {
                                AudioSFXControl.PlayAudio(GetComponent<AudioSource>().clip);
                            }
                        }
                    }

                    return;
                }
            }

            #region 加速1
            {
                    if (!MontaroManager.OnRush)
                    {
                        if (HitAndSlowDown)
                        {

                            // Half speed lasts until PlayerSlow sets the speed back to 1.
                            Player.GetComponent<Animator>().speed = 0.5f;
                        }
                    }

                    if (EnableGravity)
                    {
                        gameObject.GetComponent<Rigidbody2D>().gravityScale = 1.6f;
                    }


                    if (RandomForce)
                    {
                        // For example, with direction (3, 2) and the default ranges, x gains -2 to
                        // 2 and y gains -0.5 to 1, so the impulse falls between (1, 1.5) and (5,
                        // 3).
                        HitActionDirection +=  new Vector2(Random.Range(RandomForceMin.x, RandomForceMAX.x), Random.Range(RandomForceMin.y, RandomForceMAX.y));

                        // Keeps the torque size but picks its sign at random; because
                        // HitActionRotating is not restored, the sign carries into the next hit.
                        HitActionRotating *= (Random.Range(-1f, 1f) > 0) ? 1 : -1;
                    }
            }
            #endregion

            #region 撞到後有可能致死
            {
                gameObject.GetComponent<Rigidbody2D>().AddForce(HitActionDirection, ForceMode2D.Impulse);
                gameObject.GetComponent<Rigidbody2D>().AddTorque(HitActionRotating, ForceMode2D.Impulse);
                // Restored right after use, so the next hit starts from the inspector value.
                HitActionDirection = OriginalHitActionDirection;
            }
            #endregion

            #region 車子本身多一個box用來偵測碰撞是否使其歸零、控制自體於球體質心重設
            //控制球體車子Box為子物件
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                if (gameObject.transform.GetChild(i).name == DefaultBoxObjectName)
                {
                    // Every child named montaro_Box becomes a trigger after the hit.
                    gameObject.transform.GetChild(i).GetComponent<BoxCollider2D>().isTrigger = true;
                }
            }
            #endregion

            
            //慢速
            {
                // The wait is capped at 0.3 s: with RecycleDelayTime 10 the speed returns after
                // 0.3 s, and with 0.2 it returns after 0.2 s.
                StartCoroutine(PlayerSlow(((RecycleDelayTime > 0.3f) ? 0.3f : RecycleDelayTime)));
            }


            StartCoroutine(Delay(RecycleDelayTime));
        }
    }

    IEnumerator PlayerSlow(float time)
    {
        yield return new WaitForSeconds(time);
        if(Player != null)
        {
            Player.GetComponent<Animator>().speed = 1;
        }       
    }

    //車子因碰撞物體造成重心不當時需調整到歸零(舊球體)
    IEnumerator Delay(float time)
    {
        // Set before the wait, so further contacts are ignored until the reset below clears it.
        timerLock = true;

        // This death check runs at once, before the wait, and only when the player had a Jumper,
        // rush is off and HitAndDie is set.
        if (jumper != null && MontaroManager.OnRush == false && HitAndDie) { Player.GetComponent<AnimationControl>().Die(); }

        yield return new WaitForSeconds(time);
        timerLock = false;

        // Gravity, velocity, spin and rotation are cleared so the body stays still until the next
        // hit.
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
        gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        gameObject.GetComponent<Rigidbody2D>().angularVelocity = 0;
        gameObject.transform.rotation = Quaternion.identity;

        if (isCart)
        {
            // Carts snap back to their parent's origin; other objects keep the place where they
            // came to rest.
            gameObject.transform.localPosition = Vector2.zero;

            ResetChild();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void ResetChild()
    {

        // Requires children with these exact names under this object.
        gameObject.transform.Find("montaro_Cart(Platform1)").GetComponent<BoxCollider2D>().isTrigger = false;
        gameObject.transform.Find("montaro_Cart(Platform2)").GetComponent<BoxCollider2D>().isTrigger = false;

        gameObject.transform.Find(DefaultBoxObjectName).transform.localPosition = new Vector2(-0.01f, 0.08f);
        gameObject.transform.Find(DefaultBoxObjectName).transform.rotation = Quaternion.identity;
    }


    void OnBecameInvisible()
    {
        // Leaving the view clears the hit record, so a later appearance starts unhit.
        HasHitByPlayer = false;
    }
}
