// Stand-in for the ad networks ADMgr names (no network is reached): each plays test ads. An ad is
// cached a short simulated while after ADLoad; ADShow plays a cached one, and a reward or
// full-screen ad ends after its simulated length with complete, then close. A banner stays up
// until ADClose. While an ad is up, a show is refused. Every step is logged and reported to ADMgr.
using System.Collections;
using UnityEngine;

public abstract class TestADNetwork : MonoBehaviour, IADManager
{
    public float LoadSeconds = 1f;
    public float PlaySeconds = 5f;
    private readonly EADSDKType sdkType;
    private readonly EADStyle adStyle;
    private string appKey, posId;
    private bool cached, playing;

    protected TestADNetwork(EADSDKType type, EADStyle style)
    {
        sdkType = type;
        adStyle = style;
    }

    public EADSDKType SDKType => sdkType;
    public EADStyle ADStyle => adStyle;

    /// <summary>Kept across scenes, as ADMgr's registry holds it.</summary>
    void Awake() => DontDestroyOnLoad(gameObject);

    protected static IADManager Get<T>() where T : TestADNetwork =>
        FindObjectOfType<T>() ?? (IADManager)new GameObject(typeof(T).Name).AddComponent<T>();

    public void SetAPPKEY(string key) => appKey = key;
    public void SetPOSID(string id) => posId = id;

    public void InitSDK() => Debug.Log($"{sdkType}: initialised, app key {appKey}, position {posId}");

    public void ADLoad(string userId)
    {
        Debug.Log($"{sdkType}: loading a test ad for {userId}");
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        yield return new WaitForSeconds(LoadSeconds);
        cached = true;
        Debug.Log($"{sdkType}: test ad loaded");
        SingletonComponent<ADMgr>.Instance.TriggerADLoadOk(sdkType, "loaded");
    }

    public bool ADShow()
    {
        if (!cached || playing) return false;
        cached = false;
        playing = true;
        Debug.Log($"{sdkType}: showing a {adStyle} test ad");
        SingletonComponent<ADMgr>.Instance.TriggerADShow(sdkType, "show");
        if (adStyle != EADStyle.Banner) StartCoroutine(Play());
        return true;
    }

    IEnumerator Play()
    {
        yield return new WaitForSeconds(PlaySeconds);
        if (!playing) yield break;
        playing = false;
        Debug.Log($"{sdkType}: test ad finished");
        SingletonComponent<ADMgr>.Instance.TriggerADComplete(sdkType, "complete");
        SingletonComponent<ADMgr>.Instance.TriggerADClose(sdkType, "close");
    }

    public void ADClose()
    {
        if (!playing) return;
        playing = false;
        Debug.Log($"{sdkType}: test ad closed");
        SingletonComponent<ADMgr>.Instance.TriggerADClose(sdkType, "close");
    }

    public bool HasCached() => cached;
}

public class ADUnionBannerADMgr : TestADNetwork { public ADUnionBannerADMgr() : base(EADSDKType.ADUnionBanner, EADStyle.Banner) { } public static IADManager GetInstance() => Get<ADUnionBannerADMgr>(); }
public class ADUnionInterstitialADMgr : TestADNetwork { public ADUnionInterstitialADMgr() : base(EADSDKType.ADUnionInterstitial, EADStyle.FullScreenVideo) { } public static IADManager GetInstance() => Get<ADUnionInterstitialADMgr>(); }
public class ADUnionVideoADMgr : TestADNetwork { public ADUnionVideoADMgr() : base(EADSDKType.ADUnionVideo, EADStyle.RewardVideo) { } public static IADManager GetInstance() => Get<ADUnionVideoADMgr>(); }
public class GADBanner : TestADNetwork { public GADBanner() : base(EADSDKType.GADBanner, EADStyle.Banner) { } public static IADManager GetInstance() => Get<GADBanner>(); }
public class GADInterstitial : TestADNetwork { public GADInterstitial() : base(EADSDKType.GADInterstitial, EADStyle.FullScreenVideo) { } public static IADManager GetInstance() => Get<GADInterstitial>(); }
public class GADReward : TestADNetwork { public GADReward() : base(EADSDKType.GADReward, EADStyle.RewardVideo) { } public static IADManager GetInstance() => Get<GADReward>(); }
public class LGRewardADMgr : TestADNetwork { public LGRewardADMgr() : base(EADSDKType.LGReward, EADStyle.RewardVideo) { } public static IADManager GetInstance() => Get<LGRewardADMgr>(); }
public class LGFullscreenADMgr : TestADNetwork { public LGFullscreenADMgr() : base(EADSDKType.LGFullscreen, EADStyle.FullScreenVideo) { } public static IADManager GetInstance() => Get<LGFullscreenADMgr>(); }
public class FBReward : TestADNetwork { public FBReward() : base(EADSDKType.FBReward, EADStyle.RewardVideo) { } public static IADManager GetInstance() => Get<FBReward>(); }
public class FBInterstitial : TestADNetwork { public FBInterstitial() : base(EADSDKType.FBInterstitial, EADStyle.FullScreenVideo) { } public static IADManager GetInstance() => Get<FBInterstitial>(); }
public class FBBanner : TestADNetwork { public FBBanner() : base(EADSDKType.FBBanner, EADStyle.Banner) { } public static IADManager GetInstance() => Get<FBBanner>(); }
public class CSJRewardADMgr : TestADNetwork { public CSJRewardADMgr() : base(EADSDKType.CSJReward, EADStyle.RewardVideo) { } public static IADManager GetInstance() => Get<CSJRewardADMgr>(); }
public class CSJFullscreenADMgr : TestADNetwork { public CSJFullscreenADMgr() : base(EADSDKType.CSJFullscreen, EADStyle.FullScreenVideo) { } public static IADManager GetInstance() => Get<CSJFullscreenADMgr>(); }
public class CSJBannerADMgr : TestADNetwork { public CSJBannerADMgr() : base(EADSDKType.CSJBanner, EADStyle.Banner) { } public static IADManager GetInstance() => Get<CSJBannerADMgr>(); }
public class IronSourceInterstitialADMgr : TestADNetwork { public IronSourceInterstitialADMgr() : base(EADSDKType.IronSourceInterstitial, EADStyle.FullScreenVideo) { } public static IADManager GetInstance() => Get<IronSourceInterstitialADMgr>(); }
public class IronSourceVideoADMgr : TestADNetwork { public IronSourceVideoADMgr() : base(EADSDKType.IronSourceVideo, EADStyle.RewardVideo) { } public static IADManager GetInstance() => Get<IronSourceVideoADMgr>(); }
public class GDTRewardADMgr : TestADNetwork { public GDTRewardADMgr() : base(EADSDKType.GDTReward, EADStyle.RewardVideo) { } public static IADManager GetInstance() => Get<GDTRewardADMgr>(); }
public class GDTInterADMgr : TestADNetwork { public GDTInterADMgr() : base(EADSDKType.GDTInter, EADStyle.FullScreenVideo) { } public static IADManager GetInstance() => Get<GDTInterADMgr>(); }
public class GDTBannerADMgr : TestADNetwork { public GDTBannerADMgr() : base(EADSDKType.GDTBanner, EADStyle.Banner) { } public static IADManager GetInstance() => Get<GDTBannerADMgr>(); }
