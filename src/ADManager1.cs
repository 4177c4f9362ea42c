/*
 * Kept alive across scene loads, it initialises the ad SDK from an inline JSON config 0.2 seconds
 * after start, requests ads, shows a banner after ten seconds, and loads the saved start count
 * into FadeAndLoad.
 */
using UnityEngine;
using System.Collections;
public class ADManager1 : MonoBehaviour
{
	public static int m_iCoinAd = 100;
	void Start()
	{
		DontDestroyOnLoad(gameObject);
		StartCoroutine("Init");
		// Runs alongside Init; its ten-second wait lets the banner call come well after the SDK
		// was initialised.
		StartCoroutine("ShowBanner");
		FadeAndLoad.m_iStartCount = PlayerPrefs.GetInt("StartCount");
	}
	IEnumerator Init()
	{
		yield return new WaitForSeconds(0.2f);
		string adInitJson = @"
            {
                ""version"" : 1,
                ""CSJFullscreenADMgr"":{""SetAPPKEY"":""YOUR_APP_KEY"",""SetPOSID"":""YOUR_FULLSCREEN_POS_ID""},
                ""CSJRewardADMgr"":{""SetAPPKEY"":""YOUR_APP_KEY"",""SetPOSID"":""YOUR_REWARD_POS_ID""},
                ""CSJBannerADMgr"":{""SetAPPKEY"":""YOUR_APP_KEY"",""SetPOSID"":""YOUR_BANNER_POS_ID""}
            }";
		SingletonComponent<ADMgr>.Instance.InitSDK(adInitJson);
		if (SingletonComponent<ADMgr>.Instance)
		{
			SingletonComponent<ADMgr>.Instance.ADLoad(-1);  //加载广告
		}
	}

	IEnumerator ShowBanner()
	{
		yield return new WaitForSeconds(10f);
		if (SingletonComponent<ADMgr>.Instance != null)
		{
			SingletonComponent<ADMgr>.Instance.ADShowBanner();
		}
	}
	void Update()
	{

	}
}
