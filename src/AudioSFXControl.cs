/*
 * Plays sound effects through a pool of hidden child GameObjects, each with its own AudioSource.
 * Awake registers the instance and fills the pool with SameTimeSFXCount objects. Each PlayAudio
 * call dequeues one, growing the pool when it is empty, sets clip and volume, plays it and starts
 * Recover, which disables the object after the clip's length and queues it again. Clips named
 * "score" are counted while playing to lower overlaps, and "scoreJk" requests are spaced into
 * single plays 0.1 seconds apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioSFXControl : MonoBehaviour
{
    public static int SFXVolume = 10;
    public static int SameTimeSFXCount = 10;

    static Queue<GameObject> QSFXAudioGameObject = new Queue<GameObject>();

    static int scoreCount = 0;

    private static AudioSFXControl instance;

    private readonly object BalanceLock = new object();

    static object lockObj = new object();

    private static int ScoreJKWaitForPlay = 0;


    private void Awake()
    {
        // instance must be set before CreateSFXAudioObj, which parents each new object under it.
        instance = this;
        // The queue is static and outlives this object, so it is emptied before refilling for the
        // new instance.
        QSFXAudioGameObject.Clear();
        for (int i = 0; i < SameTimeSFXCount; i++)
        {
            CreateSFXAudioObj();
        }
    }

    void Start()
    {
        
    }

    void Update()
    {

    }
    public void PlayAudio()
    {
        
        
    }
    public static void PlayAudio(AudioClip audioClip)
    {
        if(QSFXAudioGameObject.Count <= 0)
        {
            CreateSFXAudioObj();
        }
        GameObject pASFXGO = QSFXAudioGameObject.Dequeue();
        if (pASFXGO == null)
            return;
        pASFXGO.SetActive(true);
        pASFXGO.GetComponent<AudioSource>().clip = audioClip;
        
        if (audioClip.name == "score")
        {
            scoreCount++;
            if (scoreCount > 1)
            {
                // Overlapping "score" sounds get quieter. With SFXVolume 10, a second one plays at
                // log10(7) ≈ 0.85 and a third at log10(6) ≈ 0.78; from the eighth on they are silent.
                // Recover decrements the count.
                pASFXGO.GetComponent<AudioSource>().volume = (SFXVolume / 10f) * Mathf.Log10(Mathf.Max(10 - scoreCount - 1, 1));
            }
            else
            {
                pASFXGO.GetComponent<AudioSource>().volume = SFXVolume / 10f;
            }
        }
        else if (audioClip.name == "scoreJk")
        {
            pASFXGO.GetComponent<AudioSource>().volume = SFXVolume / 10f;
            lock (lockObj)
            {
                ScoreJKWaitForPlay++;
            }
            Debug.Log("ScoreJKWaitForPlay: "+ScoreJKWaitForPlay);
            // Only the first pending request starts the replay loop; three requests in quick
            // succession raise the counter to 3, and the one loop plays once at once, then twice
            // more at 0.1-second steps as it counts down.
            if (ScoreJKWaitForPlay < 2)
            {
                instance.StartCoroutine(DelayToPlayJKScore(pASFXGO));
            }
            else
            {
                // The pending replay plays on the first source, so this one goes back to the pool.
                instance.StartCoroutine(Recover(pASFXGO));
            }
            return;
        }
        else
        {
            pASFXGO.GetComponent<AudioSource>().volume = SFXVolume / 10f;
        }

        pASFXGO.GetComponent<AudioSource>().Play();
        instance.StartCoroutine(Recover(pASFXGO));
    }

    //规定volume百分比
    public static void PlayAudio(AudioClip audioClip, float volumePercentage)
    {
        if (QSFXAudioGameObject.Count <= 0)
        {
            CreateSFXAudioObj();
        }
        GameObject pASFXGO = QSFXAudioGameObject.Dequeue();
        pASFXGO.SetActive(true);
        pASFXGO.GetComponent<AudioSource>().clip = audioClip;
        // volumePercentage runs 0..100 on top of SFXVolume; 50 with SFXVolume 10 gives 0.5 * 10 /
        // 10 = 0.5.
        pASFXGO.GetComponent<AudioSource>().volume = (volumePercentage/100) * SFXVolume/10;
        pASFXGO.GetComponent<AudioSource>().Play();
        instance.StartCoroutine(Recover(pASFXGO));
    }


    static private IEnumerator Recover(GameObject pASFXGO)
    {
        yield return new WaitForSeconds(pASFXGO.GetComponent<AudioSource>().clip.length);
        // Balances the increment made in PlayAudio so later score sounds return to full volume.
        if (pASFXGO.GetComponent<AudioSource>().clip.name == "score")
        {
            scoreCount--;
        }

        pASFXGO.SetActive(false);
        QSFXAudioGameObject.Enqueue(pASFXGO);
    }

    static private IEnumerator DelayToPlayJKScore(GameObject pASFXGO)
    {
        // Runs on the first scoreJk source; the counter is re-checked after each 0.1-second wait,
        // so requests arriving meanwhile extend the loop.
        while (ScoreJKWaitForPlay > 0)
        {
            pASFXGO.GetComponent<AudioSource>().Play();
            yield return new WaitForSeconds(0.1f);
            lock (lockObj)
            {
                ScoreJKWaitForPlay--;
            }
        }
        instance.StartCoroutine(Recover(pASFXGO));
    }

    private static void CreateSFXAudioObj()
    {
        GameObject pASFXGO = new GameObject("SFXAudioGameObject");
        pASFXGO.AddComponent<AudioSource>();
        pASFXGO.SetActive(false);
        pASFXGO.transform.SetParent(instance.transform);
        QSFXAudioGameObject.Enqueue(pASFXGO);

    }
}
