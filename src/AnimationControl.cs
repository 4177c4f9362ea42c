/*
 * Drives the player's rolling, dying and mask visuals and the flags on its Animator. Update hides
 * the mask for any non-original skin and otherwise follows the mask setting. It also resets the
 * roll speed to forward when the sprite tilts into a set range. Other scripts call Die, the
 * rolling methods and SetBananaJumping as events happen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.InfiniteRunnerEngine;
public class AnimationControl : MonoBehaviour
{
    public bool Rolling;
    public bool Dying
    {
        get { return HasDying; }
        // Any assignment, even false, moves both sprites onto the GUI sorting layer before the
        // flag is stored.
        set
        { PlayerAnimationGameObject.GetComponent<SpriteRenderer>().sortingLayerName = "GUI";
        MaskAnimationGameObject.GetComponent<SpriteRenderer>().sortingLayerName = "GUI";
        HasDying = value; }
    }
    public GameObject PlayerAnimationGameObject;
    public GameObject MaskAnimationGameObject;
    public bool BananaJumping;
    public bool MaskOn;
    bool HasDying;
    Animator playerAnimator;


    // Start is called before the first frame update
    void Start()
    {
        playerAnimator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!GetComponent<SkinSelector>().isOrignalSkin)
            MaskOn = false;
        else
            MaskOn = SettingData.bMaskOn;

        // localEulerAngles.z lies in 0..360, so z - 360 lies in -360..0; the test holds for z from
        // 12 to 300, e.g. z = 90 gives -270.
        if (PlayerAnimationGameObject.transform.localEulerAngles.z - 360 <= -60 && 
            PlayerAnimationGameObject.transform.localEulerAngles.z - 360 >= -348)
            SetRightRolling();

        MaskAnimationGameObject.SetActive(MaskOn);
    }

    public void Die()
    {
        Dying = true;
        MontaroManager.ToShake();
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<RigidbodyInterface>().Velocity = Vector3.zero;
        // Velocity is zeroed first so the upward jump-force kick gives the same hop whatever the
        // fall speed was.
        GetComponent<RigidbodyInterface>().AddForce(Vector3.up * GetComponent<Jumper>().JumpForce);
        MMAnimator.UpdateAnimatorBoolIfExists(GetComponent<Animator>(), "Rolling", true);
        Rolling = true;
    }

    public void StopRolling()
    {
        // Only stops when vertical speed is exactly zero, so a call mid-air does nothing.
        if (GetComponent<Rigidbody2D>().velocity.y == 0)
        {
            MMAnimator.UpdateAnimatorBoolIfExists(playerAnimator, "Rolling", false);
            Rolling = false;
        }
    }

    public void ReveseRolling()
    {
        if (GetComponent<Rigidbody2D>().velocity.y == 0)
            MMAnimator.UpdateAnimatorFloatIfExists(playerAnimator, "PlayerSpeed", -1);
    }

    public void SetRightRolling()
    {
        MMAnimator.UpdateAnimatorFloatIfExists(playerAnimator, "PlayerSpeed", 1);
    }

    public void ResetRolling()
    {
        MMAnimator.UpdateAnimatorFloatIfExists(playerAnimator, "PlayerSpeed", 1);
        Rolling = false;
        PlayerAnimationGameObject.transform.rotation = Quaternion.identity;
    }

    public void SetBananaJumping()
    {
        BananaJumping = true;
        StartCoroutine(ReleaseBananaJumpping());
    }

    IEnumerator ReleaseBananaJumpping()
    {
        yield return new WaitForSeconds(0.1f);
        BananaJumping = false;
    }


}
