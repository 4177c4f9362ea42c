/*
 * Drives an animator through clicks. Each of the first six clicks plays a lay reaction with a
 * random LaySkin from 1 to 3. After that, clicks set Sit, and once HasSit is set they instead
 * clear Sit and pick a random SitSkin.
 */
using UnityEngine;

public class TitleDogeLayControl : MonoBehaviour
{
    private Animator animator;
    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private bool HasSit;
    private int LayClick;
    private void OnMouseDown()
    {
        // LayClick climbs from 0 to 6 over six clicks, so the seventh click is the first to reach
        // this branch.
        if (LayClick > 5)
        {
            if (HasSit)
            {
                animator.SetBool("Sit", false);
                animator.SetInteger("SitSkin", Random.Range(1,4));
            }
            else
            {
                animator.SetBool("Sit", true);
            }
            return;
        }
        LayClick++;
        animator.SetBool("Lay", false);
        animator.SetInteger("LaySkin", Random.Range(1, 4));
    }

    private void SetIdle()
    {
        animator.SetBool("Lay", true);
        animator.SetInteger("LaySkin", 0);
    }
    private void SetSit()
    {
        animator.SetBool("Sit", true);
    }
    private void SetHasSit()
    {
        HasSit = true;
        animator.SetBool("HasSit", true);
        animator.SetInteger("LaySkin", 0);
        animator.SetInteger("SitSkin", 0);
    }
}
