/*
 * Begins loading the "Montaro" scene asynchronously in Start, with activation held back, and plays
 * FadeIn. Animation events then call LoadGamming to activate the loaded scene or LoadTitle to load
 * "MainScene". FadeOutToGamming counts game starts and, after the first three, shows a fullscreen
 * ad on about half of the starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
/**
 * Animation event will call this 
*/
public class FadeAndLoad : MonoBehaviour {
    private AsyncOperation async;
    /// <summary>
    /// Static, so the count survives scene loads within one run. It is also written to PlayerPrefs.
    /// </summary>
    public static int m_iStartCount=0;
    void Awake()
    {
        
    }
    
    void Start()
    {

        async = SceneManager.LoadSceneAsync("Montaro");
        async.allowSceneActivation = false;


        GetComponent<Animation>().Play("FadeIn");
    }

    void LoadGamming()
    {
        async.allowSceneActivation = true; //是否允许场景跳转
    }
    void LoadTitle()
    {
        SceneManager.LoadScene("MainScene");
    }

    // Update is called once per frame
    void Update () {
		
	}
    public void FadeOutToGamming()
    {
        // The count stops rising at 3. From then on, Random.Range(0, 2) returns 0 or 1, giving an
        // even chance of an ad on each call.
        if(m_iStartCount>2)
        {
            if (Random.Range(0, 2) == 0)
            {
                SingletonComponent<ADMgr>.Instance.ADShowFullScreen();
            }
        }
        else
        {
            m_iStartCount++;
        }
        PlayerPrefs.SetInt("StartCount", m_iStartCount);
        GetComponent<Animation>().Play("FadeOutToGamming");

    }

    public void FadeOutToTitle()
    {
        GetComponent<Animation>().Play("FadeOutToTitle");
    }
}
