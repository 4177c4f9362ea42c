/*
 * Plays one randomly chosen background track with a delayed fade-in, and lets other scripts fade
 * it in or out through static calls. Awake copies the inspector list into a static list and
 * registers the instance the coroutines run on. Start picks a clip that avoids the previous pick
 * held in currentBGM, and DelayToPlay starts it. The FaddingIn flag decides who owns the volume:
 * while it is false, Update forces it to MusicVolume/10 each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioBGMControl : MonoBehaviour
{
    public List<AudioSource> AllBGMAudioSources;
    public int OriginalMusicVolume = 10;
    public int MusicVolume = 10;

    private static AudioBGMControl instance;

    private void Awake()
    {
        instance = this;
        listAudioSources = new List<AudioSource>();
        for(int i = 0; i < AllBGMAudioSources.Count; i++)
        {
            listAudioSources.Add(AllBGMAudioSources[i]);
        }
        
    }

    // Start is called before the first frame update
    void Start()
    {
        //加载音效列表
        if (listAudioSources.Count < 1)
            return;
        int iNewSongIndex = 0;
        // With one source the loop is skipped and index 0 is used; with more it rerolls until the
        // pick differs from currentBGM, which is -1 on first load or after ResetBGM.
        while (listAudioSources.Count > 1)
        {
            iNewSongIndex = Random.Range(0, listAudioSources.Count);
            if (currentBGM != iNewSongIndex)
                break;
        }
        currentBGM = iNewSongIndex;
        audioSource = GetComponent<AudioSource>();
        audioSource.clip = listAudioSources[currentBGM].clip;

        StartCoroutine(DelayToPlay());
    }

    //延迟开始播放BGM
    IEnumerator DelayToPlay()
    {
        yield return new WaitForSeconds(StartDelayTime);

        audioSource.Play();

        //激活淡入
        CallFadeIn(currentBGM, 0.1f, MusicVolume/10f);
    }

    public static void CallFadeIn(int clip, float speed, float maxVolume)
    {
        // A zero target skips the fade and hands volume back to Update, which then holds it at
        // MusicVolume/10.
        if (maxVolume != 0)
        {
            instance.StartCoroutine(FadeIn(speed, maxVolume));
        }
        else FaddingIn = false;
    }

    public static void CallFadeOut(float speed)
    {
        instance.StartCoroutine(FadeOut(speed));
    }

    private static IEnumerator FadeIn(float speed, float maxVolume)
    {
        float audioVolume = 0;
        FaddingIn = true;
        audioSource.volume = 0;
        // Rises by speed every 0.1 seconds and re-reads the target from MusicVolume each step;
        // with speed 0.1 and MusicVolume 10 it reaches 1 after about ten steps, one second.
        while (audioSource.volume < maxVolume)
        {
            audioVolume += speed;
            audioSource.volume = audioVolume;
            yield return new WaitForSeconds(0.1f);
            maxVolume = instance.MusicVolume / 10f;
        }
        FaddingIn = false;
    }

    private static IEnumerator FadeOut(float speed)
    {
        // Keeps Update from restoring the music volume, so the fade out holds.
        FaddingIn = true;
        float audioVolume = audioSource.volume;
        while (audioSource.volume >= speed)
        {
            audioVolume -= speed;
            audioSource.volume = audioVolume;
            yield return new WaitForSeconds(0.1f);
        }
    }

    void OnGUI()
    {
    }

    public static void PlayBGM(GameObject gObj, AudioClip audioClip)
    {
        gObj.GetComponent<AudioSource>().PlayOneShot(audioClip);
    }


    // Update is called once per frame
    void Update()
    {
        if (!FaddingIn)
        {
            audioSource.volume = MusicVolume/10f;
        }

    }

    public static void ResetBGM()
    {
        currentBGM = -1;
    }

    public static int currentBGM = -1;
    public static List<AudioSource> listAudioSources;
    private static float StartDelayTime= 0.1f;
    
    /// <summary>
    /// Starts true so Update leaves the volume alone until the first fade-in completes.
    /// </summary>
    private static bool FaddingIn = true;

    private static AudioSource audioSource;

    public void PlayAudioSFX(AudioSource AS)
    {
        GetComponent<AudioSource>().PlayOneShot(AS.clip);
    }
}
