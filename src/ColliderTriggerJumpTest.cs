/*
 * Bounces a Player-tagged collider upward when it enters this trigger. Entries are ignored when
 * the player is dying, when rush mode is on and RushAlsoTrigger is off, and, if LandingOnly is
 * set, when the player is rising or not at least AboveHeight above this object. A valid entry
 * plays this object's animation and, unless the player is already banana-jumping, clears the
 * player's velocity and adds an upward force. The force comes from a fixed coefficient, from the
 * speed of the fall, or from JumpForce. The handler then marks the jump as item-caused, can unlock
 * an achievement, set rolling or shake the camera, and plays the clip once per visibility.
 */
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;
/**
 * 当玩家进入此碰撞器范围将会进行一个力的冲击
 *@param float DefaultJumpForceCoefficient 默认跳跃力度的系数
 * @param float DefaultJumpForceOnGroundCoefficient 默认在地上的跳跃力度的系数
*/
public class ColliderTriggerJumpTest : MonoBehaviour {
    const float DefaultJumpForceMinConst = float.NaN;

    public float DefaultJumpForceCoefficient = 1.1f;
    public float DefaultJumpForceOnGroundCoefficient =0.8f;
    public bool CoefficientForce;

    public bool HitAndRoll=true;
    public bool LandingOnly;
    public bool RushAlsoTrigger=true;
    public float AboveHeight = 0.1f;
    public bool EnableShake = false;
    public bool IsWallCat = false;
    public string AnimationStateName ="CactusAttack";

    private bool hasPlayAudio = false;
    private void Awake()
    {
    }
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
        if (!collision.gameObject.CompareTag("Player") || collision.gameObject.GetComponent<AnimationControl>().Dying)
        {
            return;
        }

        if(LandingOnly)
        {

            // LandingOnly accepts only a player that is falling or level, with its pivot at or
            // above this object's y plus AboveHeight.
            if (collision.gameObject.GetComponent<Rigidbody2D>().velocity.y > 0)
            {

                return;
            }
            if(collision.gameObject.transform.position.y < this.transform.position.y + AboveHeight)
            {
                return;
            }
        }

        if(MontaroManager.OnRush && !RushAlsoTrigger)
        {
            return;
        }

        Animator anim = GetComponent<Animator>();
        // An empty state name skips the animation. Bounces still happen.
        if(AnimationStateName != string.Empty)
        {
            anim.Play(AnimationStateName);
        }
        
        GameObject player = collision.gameObject;
        // The vertical speed is read before the velocity is zeroed below. The fall speed therefore
        // survives to size the rebound.
        float Hspeed = player.GetComponent<MoreMountains.Tools.RigidbodyInterface>().Velocity.y;
        if (!player.GetComponent<AnimationControl>().BananaJumping)
        {
            player.GetComponent<MoreMountains.Tools.RigidbodyInterface>().Velocity = Vector3.zero;
        }
        if (!player.GetComponent<AnimationControl>().BananaJumping)
        {
            if(CoefficientForce)
            {
                // CoefficientForce ignores the fall speed and always adds JumpForce times
                // DefaultJumpForceCoefficient.
                player.GetComponent<MoreMountains.Tools.RigidbodyInterface>().AddForce(Vector3.up * player.GetComponent<Jumper>().JumpForce * DefaultJumpForceCoefficient);
            }
            else
            {
                // A falling player rebounds with its fall speed times the coefficient, capped at
                // 1.8 × JumpForce. With JumpForce 8 and coefficient 1.1, a fall speed of -10 gives
                // 11. A fall speed of -20 gives 22, which is capped to 14.4.
                if (Hspeed< -0.001f)
                {
                    Vector3 v = Vector3.up * ((-Hspeed) * DefaultJumpForceCoefficient > player.GetComponent<Jumper>().JumpForce * 1.8f ? player.GetComponent<Jumper>().JumpForce * 1.8f : (-Hspeed) * DefaultJumpForceCoefficient);
                    player.GetComponent<MoreMountains.Tools.RigidbodyInterface>().AddForce(v);
                    // Once banana-jumping is set, later entries skip both the velocity reset and
                    // the force, because both checks above are skipped.
                    player.GetComponent<AnimationControl>().SetBananaJumping();
                }
                else
                {
                    // When the player is not falling, a coefficient below 1 scales JumpForce down.
                    // Any coefficient of 1 or more, including the default 1.1 used in the air,
                    // gives exactly JumpForce.
                    if (player.GetComponent<Animator>().GetBool("Grounded"))
                    {
                        if (DefaultJumpForceOnGroundCoefficient < 1f)
                        {
                            Vector3 v = Vector3.up * DefaultJumpForceOnGroundCoefficient;
                            player.GetComponent<MoreMountains.Tools.RigidbodyInterface>().AddForce(v * player.GetComponent<Jumper>().JumpForce);
                        }
                        else
                        {
                            player.GetComponent<MoreMountains.Tools.RigidbodyInterface>().AddForce(Vector3.up * player.GetComponent<Jumper>().JumpForce);
                        }
                    }
                    else
                    {
                        if (DefaultJumpForceCoefficient < 1f)
                        {
                            Vector3 v = Vector3.up * DefaultJumpForceCoefficient;
                            player.GetComponent<MoreMountains.Tools.RigidbodyInterface>().AddForce(v * player.GetComponent<Jumper>().JumpForce);
                        }
                        else
                        {
                            player.GetComponent<MoreMountains.Tools.RigidbodyInterface>().AddForce(Vector3.up * player.GetComponent<Jumper>().JumpForce);
                        }
                    }
                }

            }
        }

        // This flag is set even when banana-jumping skipped the force.
        player.GetComponent<Jumper>().JumpedByItem = true;
        // In debug mode the status call returns true, so no unlock is attempted.
        if(IsWallCat && ! GGManager.GetSteamAchievementStatus("NEW_ACHIEVEMENT_1_6"))
        {
            GGManager.UnlockSteamAchievement("NEW_ACHIEVEMENT_1_6");
        }
        if (HitAndRoll)
        {
            Animator playerAnim = player.GetComponent<Animator>();
            MoreMountains.Tools.MMAnimator.UpdateAnimatorBoolIfExists(playerAnim, "Rolling", true);
            MoreMountains.Tools.MMAnimator.UpdateAnimatorFloatIfExists(playerAnim, "PlayerSpeed", 1f);
            player.GetComponent<AnimationControl>().Rolling = true;
            if(EnableShake)
            {
                MontaroManager.ToShake(0.005f,0.1f);
            }

        }

        //Play Audio on AudioSFXControl If assigned.
        if (GetComponent<AudioSource>() != null && !hasPlayAudio)
        {
            AudioSFXControl.PlayAudio(GetComponent<AudioSource>().clip);
            hasPlayAudio = true;
        }

    }

    private void OnBecameInvisible()
    {
        hasPlayAudio = false;
    }


}
