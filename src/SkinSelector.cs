/*
 * Puts the player's chosen skin on this object's Animator by swapping its
 * RuntimeAnimatorController according to MontaroManager.Skin. Skin numbers 0–16 map in order to
 * the seventeen controller fields, from SkinOriginalAnimator through SkinOld8Animator. The skin is
 * applied once in Start, so a later change to MontaroManager.Skin only shows after SetSkin runs
 * again.
 */
using UnityEngine;

public class SkinSelector : MonoBehaviour
{ 
    /// <summary>
    /// True only when the skin number is exactly 0. The fallback for unknown numbers uses the
    /// original controller but leaves this false.
    /// </summary>
    public bool isOrignalSkin = false;
	public RuntimeAnimatorController SkinOriginalAnimator = null;
	public RuntimeAnimatorController Skin1Animator = null;
	public RuntimeAnimatorController Skin2Animator = null;
	public RuntimeAnimatorController Skin3Animator = null;
	public RuntimeAnimatorController Skin4Animator = null;
	public RuntimeAnimatorController Skin5Animator = null;
	public RuntimeAnimatorController Skin6Animator = null;
	public RuntimeAnimatorController Skin7Animator = null;
	public RuntimeAnimatorController Skin8Animator = null;

	public RuntimeAnimatorController SkinOld1Animator = null;
	public RuntimeAnimatorController SkinOld2Animator = null;
	public RuntimeAnimatorController SkinOld3Animator = null;
	public RuntimeAnimatorController SkinOld4Animator = null;
	public RuntimeAnimatorController SkinOld5Animator = null;
	public RuntimeAnimatorController SkinOld6Animator = null;
	public RuntimeAnimatorController SkinOld7Animator = null;
	public RuntimeAnimatorController SkinOld8Animator = null;

    // Start is called before the first frame update
    void Start()
    {
        //--Skin--
        SetSkin();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Stores the skin number globally, logs it and applies it. SaveOptions also reads
    /// MontaroManager.Skin when it loads and saves settings.
    /// </summary>
    private void SetSkin(int iskin)
    {
        MontaroManager.Skin = iskin;
        Debug.Log(@"Set skin " + iskin + @".");
        SetSkin();
    }

    private void SetSkin()
    {
        // Reset first, so a previous true value cannot carry over to another skin.
        isOrignalSkin = false;
        switch (MontaroManager.Skin)
        {
            case 0:
                isOrignalSkin = true;
                GetComponent<Animator>().runtimeAnimatorController = SkinOriginalAnimator;
                break;
			case 1:
				GetComponent<Animator>().runtimeAnimatorController = Skin1Animator;
				break;
			case 2:
				GetComponent<Animator>().runtimeAnimatorController = Skin2Animator;
				break;
			case 3:
				GetComponent<Animator>().runtimeAnimatorController = Skin3Animator;
				break;
			case 4:
				GetComponent<Animator>().runtimeAnimatorController = Skin4Animator;
				break;
			case 5:
				GetComponent<Animator>().runtimeAnimatorController = Skin5Animator;
				break;
			case 6:
				GetComponent<Animator>().runtimeAnimatorController = Skin6Animator;
				break;
			case 7:
				GetComponent<Animator>().runtimeAnimatorController = Skin7Animator;
				break;
			case 8:
				GetComponent<Animator>().runtimeAnimatorController = Skin8Animator;
				break;
			case 9:
				GetComponent<Animator>().runtimeAnimatorController = SkinOld1Animator;
				break;
			case 10:
				GetComponent<Animator>().runtimeAnimatorController = SkinOld2Animator;
				break;
			case 11:
				GetComponent<Animator>().runtimeAnimatorController = SkinOld3Animator;
				break;
			case 12:
				GetComponent<Animator>().runtimeAnimatorController = SkinOld4Animator;
				break;
			case 13:
				GetComponent<Animator>().runtimeAnimatorController = SkinOld5Animator;
				break;
			case 14:
				GetComponent<Animator>().runtimeAnimatorController = SkinOld6Animator;
				break;
			case 15:
				GetComponent<Animator>().runtimeAnimatorController = SkinOld7Animator;
				break;
			case 16:
				GetComponent<Animator>().runtimeAnimatorController = SkinOld8Animator;
				break;
			// Numbers outside 0–16, such as -1 or 17, get the original controller.
			default:
                GetComponent<Animator>().runtimeAnimatorController = SkinOriginalAnimator;
                break;
        }


    }
    /// <summary>
    /// Sets the offset to (0, -0.08) and the size to 0.44 by 0.34.
    /// </summary>
    private void SetDefaultBoxCollider()
    {
        GetComponent<BoxCollider2D>().offset = new Vector2(0f , -0.08f);
        GetComponent<BoxCollider2D>().size = new Vector2(0.44f , 0.34f);
    }

    /// <summary>
    /// Sets the same offset and size as SetDefaultBoxCollider.
    /// </summary>
    private void SetBigBoxCollider()
    {
        GetComponent<BoxCollider2D>().offset = new Vector2(0f, -0.08f);
        GetComponent<BoxCollider2D>().size = new Vector2(0.44f , 0.34f);
    }
}
