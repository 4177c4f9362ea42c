/// <summary>
/// One ad network as ADMgr drives it: ADMgr creates it from ADManager1's JSON or by type, then
/// loads, shows and closes its ads.
/// </summary>
public interface IADManager
{
    EADSDKType SDKType { get; }
    EADStyle ADStyle { get; }
    void InitSDK();
    void ADLoad(string userId);
    bool ADShow();
    void ADClose();
    bool HasCached();
}

/// <summary>
/// The networks ADMgr knows; each value names the class that ADMgr.InitSDKByType makes for it.
/// </summary>
public enum EADSDKType
{
    ADUnionBanner,
    ADUnionInterstitial,
    ADUnionVideo,
    GADBanner,
    GADInterstitial,
    GADReward,
    LGReward,
    LGFullscreen,
    FBReward,
    FBInterstitial,
    FBBanner,
    CSJReward,
    CSJFullscreen,
    CSJBanner,
    IronSourceInterstitial,
    IronSourceVideo,
    GDTReward,
    GDTInter,
    GDTBanner
}

public enum EADStyle
{
    None,
    RewardVideo,
    FullScreenVideo,
    Banner
}
