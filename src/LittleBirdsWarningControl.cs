/*
 * Shows a warning sign that follows the player's height and then launches an attacking bird group.
 * While the matching static group flag in MontaroManager is raised, ShowWarning runs: it waits 2
 * s, fades the sign in, plays a sound, fades it out, places AttackObj 2 units to the right and
 * starts its MovingObject at speed 10. Every frame the sign also moves vertically toward the
 * player, stopping at that height and restarting from zero speed when its direction flips.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class LittleBirdsWarningControl : MonoBehaviour
{
    public bool Bird1Group = true;
    GameObject Player;
    public GameObject AttackObj;

    bool DirectUp = true;
    bool HasShow = false;
    bool TriggerOn = false;

    void Awake()
    {

    }

    void Start()
    {
        // The sign starts fully transparent until a warning fades it in.
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        Player = GameObject.FindGameObjectWithTag("Player");
    }


    void Update()
    {
        // HasShow stays true for the whole coroutine plus 2 s, so a warning cannot start twice at
        // once.
        if (Bird1Group && MontaroManager.TriggerBird1Group && !HasShow)
        {
            if (!TriggerOn)
                StartCoroutine(ShowWarning());
        }
        else if (!Bird1Group && MontaroManager.TriggerBird2Group && !HasShow)
        {
            if (!TriggerOn)
                StartCoroutine(ShowWarning());
        }
        else if (Bird1Group)
            TriggerOn = MontaroManager.TriggerBird1Group;
        else
            TriggerOn = MontaroManager.TriggerBird2Group;//讓物體跑到螢幕左方時 依然能被觸發
        if (Player == null)
            Player = GameObject.FindGameObjectWithTag("Player");
        if (Player == null)
            return;
        if (Player.transform.position.y > transform.position.y)
        {
            GetComponent<MovingObject>().Direction.y = 1f;
            if (DirectUp == false)
            {
                DirectUp = true;
                // A change of direction resets Speed to zero, so the sign slows to a stop and
                // starts again.
                GetComponent<MovingObject>().Speed = 0f;
            }
        }
        else
        {
            GetComponent<MovingObject>().Direction.y = -1f;
            if (DirectUp == true)
            {
                DirectUp = false;
                GetComponent<MovingObject>().Speed = 0f;
            }
        }
        ChangeSpeed();
    }

    void ChangeSpeed()
    {
        if (GetComponent<MovingObject>().Direction.y > 0)
        {
            // Stops once the sign is less than 0.01 below the player, so it does not overshoot;
            // the downward case mirrors this.
            if (Player.transform.position.y - transform.position.y < 0.01f)
            {
                GetComponent<MovingObject>().Speed = 0f;
                return;
            }
        }
        else if (GetComponent<MovingObject>().Direction.y < 0)
        {
            if (transform.position.y - Player.transform.position.y < 0.01f)
            {
                GetComponent<MovingObject>().Speed = 0f;
                return;
            }
        }
        // Otherwise Speed is held at 0.5 or more, restarting movement after a stop.
        if (GetComponent<MovingObject>().Speed < 0.5f)
            GetComponent<MovingObject>().Speed = 0.5f;
    }

    IEnumerator ShowWarning()
    {
        HasShow = true;
        yield return new WaitForSeconds(2f);
        // Alpha runs 0, 0.1 ... 1.0 and the loop ends at opaque white after 11 steps of 0.05 s,
        // about 0.55 s.
        for (int i = 0; GetComponent<SpriteRenderer>().color != Color.white; i++)
        {
            yield return new WaitForSeconds(0.05f);
            GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, i / 10f);
        }
        yield return new WaitForSeconds(1.5f);

        if (GetComponent<AudioSource>() != null)
        {
            AudioSFXControl.PlayAudio(GetComponent<AudioSource>().clip);
        }

        Color Transparent = new Color(1, 1, 1, 0);
        for (int i = 0; GetComponent<SpriteRenderer>().color != Transparent; i++)
        {
            yield return new WaitForSeconds(0.07f);
            // Alpha runs 1.0 down to 0 over 11 steps of 0.07 s, about 0.77 s, before the attack
            // starts.
            GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, (10 - i) / 10f);
        }
        AttackObj.transform.position = this.transform.position + Vector3.right * 2;
        AttackObj.GetComponent<MovingObject>().enabled = true; //小鳥出現
        AttackObj.GetComponent<MovingObject>().Speed = 10f;
        AttackObj.GetComponent<MovingObject>().Acceleration = 20f;
        yield return new WaitForSeconds(2f);
        HasShow = false;
    }
}
