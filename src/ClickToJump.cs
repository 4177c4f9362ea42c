/*
 * Moves a child named "Skin" through a jump-and-land cycle and shows or hides a sibling named
 * "Plane". Clicks push the skin upward through its Rigidbody2D. Update reads the skin's local
 * height: it locks input once the skin passes 1000, and after the skin falls back below 0 it
 * unlocks input, stops the skin and sets ToShake. ShakeIt launches the skin, hides the plane and
 * turns this object off after 2.5 seconds, and OnEnable puts the skin back at its cached start
 * position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClickToJump : MonoBehaviour
{
    private GameObject Skin;
    private GameObject Plane;

    private Vector2 OrignalPosition;
    public bool Locked;
    public bool CanShakeOtherSkin;
    public bool ToShake;

    private void Start()
    {
        InitialSkinAndPlane();
    }
    private void Update()
    {
        // Only the first climb past 1000 counts, because setting CanShakeOtherSkin keeps this
        // branch from running again until InitialSkinAndPlane clears it.
        if (!CanShakeOtherSkin && Skin.transform.localPosition.y > 1000)
        {
            Locked = true;
            CanShakeOtherSkin = true;
            return;
        }

        // Landing is handled only after that climb and only once, since ToShake stays true until
        // the next enable.
        if (ToShake || !CanShakeOtherSkin) return;

        if (Skin.transform.localPosition.y < 0)
        {
            Locked = false;
            Skin.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            ToShake = true;
            if (GetComponent<AudioSource>() != null)
            {
                AudioSFXControl.PlayAudio(GetComponent<AudioSource>().clip);
            }
        }
    }

    public void ClickJump()
    {
        if (!Locked)
        {
            // An impulse of 5 straight up, ignored while Locked is true.
            Skin.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 5, ForceMode2D.Impulse);
        }
    }

    public void SelectedJump()
    {
        if (Skin.transform.localPosition.y < 0)
        {
            ClickJump();
        }
    }

    public void ShakeIt()
    {
        if (!CanShakeOtherSkin)
        {
            ClickJump();
            Plane.SetActive(false);
            StartCoroutine(DelayToDisable());
        } 
    }

    IEnumerator DelayToDisable()
    {
        yield return new WaitForSeconds(2.5f);

        gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        InitialSkinAndPlane();

        Skin.GetComponent<SkinDropDelay>().ToDrop();
        Skin.transform.localPosition = OrignalPosition;
        Plane.SetActive(true);
    }
    private void InitialSkinAndPlane()
    {
        CanShakeOtherSkin = false;
        ToShake = false;

        // Children are searched only on the first call; later calls just clear the two flags, so
        // OnEnable, which can run before Start, finds the references ready.
        if (Skin != null && Plane != null) return;

        for (int i = 0; i < transform.childCount; i++)
        {
            if(transform.GetChild(i).name == "Skin")
            {
                Skin = transform.GetChild(i).gameObject;
                OrignalPosition = Skin.transform.localPosition;
            }
            else if(transform.GetChild(i).name == "Plane")
            {
                Plane = transform.GetChild(i).gameObject;
            }
        }
    }
}
