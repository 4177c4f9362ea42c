/*
 * Runs a chicken group across the screen and back each time MontaroManager.TriggerChickenGroup is
 * set. After a 3-second wait it picks a random side and crosses on the lower lane. At the far edge
 * it climbs 0.82 to an upper lane and runs back. At the next edge it drops down, stops and clears
 * the trigger. Direction and speed are set through MovingObject at each edge, and the child
 * chickens are turned to face the way they run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChickenGroupControl : MonoBehaviour
{
    private List<GameObject> listOfChicken;

    private const float DefaultRunToRightSpeed = 16f;
    private const float DefaultRunToLeftSpeed = 22f;
    private const float TriggerDelayTime = 3f;
    /// <summary>
    /// An edge counts as reached once x passes ±7; the start points at ±7.08 lie just beyond it.
    /// </summary>
    private const float OutDistance = 7f;

    /// <summary>
    /// True once the group has reached the far edge and climbed to the upper lane; the next edge
    /// then ends the run.
    /// </summary>
    private bool ArrivedEage;
    private bool RunOutVoice;

    private bool DirectionHasChecked;
    private bool LeftToRight;

    private bool WaitToRun = false;
    /// <summary>
    /// False only between runs. It starts one 3-second wait per trigger and is cleared when the run
    /// ends.
    /// </summary>
    private bool RunningDelayLock;
    // Start is called before the first frame update
    void Awake()
    {

    }

    void Start()
    {
        //Get All the Chickens
        listOfChicken = new List<GameObject>();
        for (int i = 0; i < transform.childCount; i++)
        {
            listOfChicken.Add(transform.GetChild(i).gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (MontaroManager.TriggerChickenGroup == false)
            return;

        //Trigger the timer
        if(RunningDelayLock == false)
        {
            // The first triggered frame starts the wait, and frames return early until
            // SetRunningDelay clears WaitToRun.
            RunningDelayLock = true;
            WaitToRun = true;
            StartCoroutine(SetRunningDelay());
        }
        if (RunningDelayLock == true && WaitToRun == true)
            return;
        
        //Choose the direction of start point.
        if (DirectionHasChecked == false)
        {
            // With int arguments Random.Range returns 0 or 1, so each side is picked about half
            // the time; LeftToRight starts the group at the left edge.
            LeftToRight = Random.Range(0, 2) > 0;
            if (!LeftToRight)
            {
                transform.position = new Vector3(7.08f, 0);
            }
            else
            {
                transform.position = new Vector3(-7.08f, 0);
            }
            DirectionHasChecked = true;
        }
        #region Change the running speed
        // During a rush the speed is overwritten every frame, 13.75 heading left and 10 heading
        // right, replacing the 22 and 16 set at the edges from the next frame on.
        if (MontaroManager.OnRush == true)
        {
            {
                if (GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Direction.x < 0)
                {
                    GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Speed = 13.75f;
                }
                else
                {
                    GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Speed = 10f;
                }
            }
        }       
        #endregion
        //The Chicken grop conbeat with eage.
        if (transform.position.x > OutDistance)
        {
            // Right edge. On a left-to-right run this is the far edge; otherwise it is either the
            // start or the end of the run.
            if (LeftToRight)
            {
                // The -0.5 pulls x back under OutDistance so this branch does not fire again next
                // frame; the 0.82 lifts the group onto the upper lane.
                transform.position += new Vector3(-0.5f, 0.82f, 0);
                ArrivedEage = true;
                if (GetComponent<AudioSource>() != null)
                {
                    AudioSFXControl.PlayAudio(GetComponent<AudioSource>().clip);
                }
            }
            else
            {
                if (ArrivedEage)
                {
                    // Second edge of a right-to-left run: stop, drop back to the lower lane and
                    // reset the flags so the next trigger repeats the whole sequence.
                    MontaroManager.TriggerChickenGroup = false;
                    GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Speed = 0f;
                    ArrivedEage = false;
                    transform.position -= new Vector3(0f, 0.82f);
                    DirectionHasChecked = false;
                    RunningDelayLock = false;
                    return;
                }
                else
                {
                    // Start of a right-to-left run: nudge inward from 7.08 to 6.58 and play the
                    // clip with 50f.
                    transform.position += new Vector3(-0.5f, 0, 0);
                    RunOutVoice = false;
                    {
                        if (GetComponent<AudioSource>() != null)
                        {
                            AudioSFXControl.PlayAudio(GetComponent<AudioSource>().clip, 50f);
                        }
                    }
                }
            }
            // Both cases that do not end the run fall through to here: run left at 22 with the
            // chickens turned around.
            GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Direction.x = -1f;
            GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Speed = DefaultRunToLeftSpeed;

            foreach(var item in listOfChicken)
            {
                item.transform.localRotation = new Quaternion(0, 180, 0, 0);
            }
        }
        else
        {
            // Mirrors the right edge: the start or end of a left-to-right run, or the far edge of
            // a right-to-left run.
            if (transform.position.x < -OutDistance)
            {
                if (LeftToRight)
                {
                    if (ArrivedEage)
                    {
                        MontaroManager.TriggerChickenGroup = false;
                        GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Speed = 0f;
                        ArrivedEage = false;
                        transform.position -= new Vector3(0f, 0.82f);
                        DirectionHasChecked = false;
                        RunningDelayLock = false;
                        return;
                    }
                    else
                    {
                        transform.position += new Vector3(0.5f, 0, 0);
                        RunOutVoice = false;
                        {
                            if (GetComponent<AudioSource>() != null)
                            {
                                AudioSFXControl.PlayAudio(GetComponent<AudioSource>().clip, 50f);
                            }
                        }
                    }
                }
                else
                {
                    transform.position += new Vector3(0.5f, 0.82f, 0);
                    ArrivedEage = true;
                    if (GetComponent<AudioSource>() != null)
                    {
                        AudioSFXControl.PlayAudio(GetComponent<AudioSource>().clip);
                    }
                            
                }
                GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Direction.x = 1f;
                GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Speed = DefaultRunToRightSpeed;
                foreach (var item in listOfChicken)
                {
                    item.transform.localRotation = Quaternion.identity;
                }
            }
        }
    }

    /// <summary>
    /// Only clears WaitToRun; RunningDelayLock stays set until the run finishes.
    /// </summary>
    IEnumerator SetRunningDelay()
    {
        yield return new WaitForSeconds(TriggerDelayTime);
        WaitToRun = false;
    }
}
