/*
 * Drives a walking character that reacts when the player meets it. A fast upward pass, a rush or a
 * roll switches its animator to Fly or Run, speeds it up and spawns a one-off score effect worth
 * 100 points; passing without any of these sets Pass. The animator bools act as its state: once
 * any of Fly, Run, Pass or HasFlied is set, the trigger handlers ignore the player. Start keeps
 * the animator off for a random delay of up to 1.8 seconds, and leaving the screen clears the
 * one-shot flags while setting all four bools.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;
public class JKFlyControl : MonoBehaviour
{
    public bool walking = false;
    public GameObject PantsuAnimationControl;
    public GameObject PantsuAnimationAnchor;
    public bool GetPantsu = true;
    GameObject Player;
    float OriginalWalkSpeed = float.NaN;
    bool HasTriggerAnimation = false;
    bool HasCreateGetPantsuEffect = false;

    private void Awake()
    {
        // Read in Awake, before any trigger can overwrite Speed with 8, so SetHasFlied scales the
        // configured walking speed.
        OriginalWalkSpeed = GetComponent<MovingObject>().Speed;
    }
    void Start()
    {
        GetComponent<Animator>().enabled = false;
        StartCoroutine(AnimationDely());
    }

    void Update()
    {


    }


    void OnTriggerStay2D(Collider2D collision)
    {

        if (!collision.gameObject.CompareTag("Player") || HasCreateGetPantsuEffect || HasTriggerAnimation || GetComponent<Animator>().GetBool("Fly") || GetComponent<Animator>().GetBool("Run") || GetComponent<Animator>().GetBool("Pass") || GetComponent<Animator>().GetBool("HasFlied"))
            return;
        Player = collision.gameObject;


        // An upward speed above 2 counts as jumping over; a jump caused by an item returns before
        // HasTriggerAnimation is set, so later frames of the overlap are still tested.
        if (Player.GetComponent<Rigidbody2D>().velocity.y > 2f)
        {
            if (Player.GetComponent<Jumper>().JumpedByItem)
                return;
            GetComponent<Animator>().SetBool("Fly", true);
            GetComponent<MovingObject>().Speed = 8f;
            CreateGetPantsuAnimation();
        }
        else if (MontaroManager.OnRush)
        {
            StartCoroutine(Delayfly());
        }
        else if (collision.gameObject.GetComponent<AnimationControl>().Rolling)
        {
            StartCoroutine(Delayfly());
        }
        else
            return;

        // Reached only when one of the three branches fired; the final else returns first, so the
        // flag stays false and later frames keep testing.
        HasTriggerAnimation = true;
    }

    IEnumerator Delayfly()
    {
        // Walking characters speed up at once, while Run and the score effect follow 0.1 s later;
        // HasTriggerAnimation blocks repeats during that wait.
        if (walking)
            this.GetComponent<MovingObject>().Speed = 8f;
        yield return new WaitForSeconds(0.1f);
        this.GetComponent<Animator>().SetBool("Run", true);
        CreateGetPantsuAnimation();
    }

    public void SetHasFlied()
    {
        // Walking characters drop to 75% of their Awake speed, e.g. 4 becomes 3.
        GetComponent<Animator>().speed = 1f;
        GetComponent<Animator>().SetBool("HasFlied", true);
        if (walking)
        {
            GetComponent<MovingObject>().Speed = OriginalWalkSpeed * 0.75f;//牽手的跑速都設定為同一速度
        }
    }

    public void CreateGetPantsuAnimation()
    {
        // Runs at most once until OnBecameInvisible clears the flag, so the effect and the 100
        // points are not repeated for one encounter.
        if (HasCreateGetPantsuEffect || !GetPantsu)
            return;
        GameObject PointsChangePanel = Instantiate(PantsuAnimationControl);
        PointsChangePanel.transform.position = PantsuAnimationAnchor.transform.position;
        HasCreateGetPantsuEffect = true;

        MontaroManager.MMgameManager.AddPoints(100);
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        // The player left without causing any reaction, so Pass is set and the trigger handlers
        // stop responding.
        if (collision.gameObject.CompareTag("Player") && !GetComponent<Animator>().GetBool("Fly") && !GetComponent<Animator>().GetBool("Run") && !GetComponent<Animator>().GetBool("Pass") && !GetComponent<Animator>().GetBool("HasFlied"))
            GetComponent<Animator>().SetBool("Pass", true);
    }


    void OnBecameVisible()
    {
        this.GetComponent<Animator>().enabled = true;
    }
    void OnBecameInvisible()
    {
        HasCreateGetPantsuEffect = false;
        HasTriggerAnimation = false;
        this.GetComponent<Animator>().SetBool("Run", true);
        this.GetComponent<Animator>().SetBool("HasFlied", true);
        this.GetComponent<Animator>().SetBool("Pass", true);
        this.GetComponent<Animator>().SetBool("Fly", true);
    }
    IEnumerator AnimationDely()
    {
        yield return new WaitForSeconds(Random.Range(0f, 1.8f));
        this.GetComponent<Animator>().enabled =true;
    }
}
