using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;


public class ADMgr : SingletonComponent<ADMgr>
{
    #region SDK触发回调_CS

    public event Action<EADSDKType, string> OnADLoadOk;

    public event Action<EADSDKType, string> OnADLoadFail;

    public event Action<EADSDKType, string> OnADShow;

    public event Action<EADSDKType, string> OnADClose;

    public event Action<EADSDKType, string> OnADComplete;

    public event Action<EADSDKType, string> OnADClicked;

    public event Action<EADSDKType, string> OnADSkiped;

    #endregion

    #region SDK触发回调 操作

    public void TriggerADLoadOk(EADSDKType type, string msg)
    {
        OnADLoadOk?.Invoke(type, msg);
    }

    public void TriggerADLoadFail(EADSDKType type, string msg)
    {
        OnADLoadFail.Invoke(type, msg);
    }

    public void TriggerADShow(EADSDKType type, string msg)
    {
        OnADShow.Invoke(type, msg);
    }

    public void TriggerADClose(EADSDKType type, string msg)
    {
        OnADClose?.Invoke(type, msg);
    }

    public void TriggerADComplete(EADSDKType type, string msg)
    {
        OnADComplete.Invoke(type, msg);
        if (type == EADSDKType.CSJReward || type == EADSDKType.GADReward || type == EADSDKType.GDTReward)
        {
            MontaroManager.SaveObject.iDogeCoinCount += 100;
        }
    }

    public void TriggerADClicked(EADSDKType type, string msg)
    {
        OnADClicked.Invoke(type, msg);
    }

    public void TriggerADSkiped(EADSDKType type, string msg)
    {
        OnADSkiped.Invoke(type, msg);
    }

    #endregion

    private List<int> mAllADType;

    private static Dictionary<EADSDKType, ADMgrInfo> mAdMgrDic;

    private static bool mHasInitSDK;

    public static string DEFAULT_USER
    {
        get
        {
            if (!string.IsNullOrEmpty("UUID"))
            {
#if UNITY_EDITOR
                return "user123";
#else
                return "UUID";
#endif
            }
            return "user123";
        }
    }

    private void Start()
    {
        mAllADType = new List<int>();
        mAdMgrDic = new Dictionary<EADSDKType, ADMgrInfo>();

        //全部广告监听
        OnADComplete += (adType, msg) =>
        {
            //广告播放完毕后直接加载
            LoadAD((int)adType, DEFAULT_USER);
        };
        //广告加载失败
        OnADLoadFail += (adType, msg) =>
        {
            LoadAD((int)adType, DEFAULT_USER);
        };
        //广告展示
        OnADShow += (adType, msg) =>
        {
        };
    }

    #region 初始化
    public void InitSDK(string jsonConfig)
    {
        if (mHasInitSDK)
        {
            return;
        }
        bool result = InitSDKByJsonConfig(jsonConfig);
        if (!result)
        {
            return;
        }
        mHasInitSDK = true;
    }

    bool ParseConfig(String config)
    {
        if (string.IsNullOrEmpty(config))
        {
            return false;
        }
        string[] adType = config.Split(',');

        for (int i = 0; i < adType.Length; i++)
        {
            mAllADType.Add(int.Parse(adType[i]));
        }

        return true;
    }
    #endregion


    #region 反射配置
    public bool InitSDKByJsonConfig(String jsonConfig)
    {
        if (String.IsNullOrEmpty(jsonConfig))
        {
            return false;
        }
        IDictionary constantClass = (IDictionary)LitJson.JsonMapper.ToObject(jsonConfig);
        foreach (object constantClassKey in constantClass.Keys)
        {// 1.遍历配置数据
            Type type = Type.GetType(constantClassKey.ToString());//获取类
            if (type == null)
            {
                continue;
            }
            IADManager adMgr = null;
            adMgr = CreateADMgrGameobjectByType(type);//创建单利
            if (adMgr == null)
            {
                continue;
            }
            IDictionary constantClassConfigs = constantClass[constantClassKey] as IDictionary;
            foreach (object constantClassConfigKey in constantClassConfigs.Keys)
            {
                MethodInfo propertyInfo = type.GetMethod(constantClassConfigKey.ToString());//反射获取方法名 e.g.  GDTReward 的SetAppid方法名
                propertyInfo.Invoke(adMgr, new String[] { constantClassConfigs[constantClassConfigKey].ToString() });//传递参数值
            }
            adMgr.InitSDK();
            mAdMgrDic[adMgr.SDKType] = new ADMgrInfo() { _adMgr = adMgr };
            mAllADType.Add((int)adMgr.SDKType);
        }
        return true;
    }
    private IADManager CreateADMgrGameobjectByType(Type type)
    {
        try
        {
            GameObject obj = new GameObject(type.Name);
            try
            {
                IADManager adMgr = obj.AddComponent(type) as IADManager;
                return adMgr;
            }
            catch (Exception)
            {
                UnityEngine.Object.Destroy(obj);
            }
        }
        catch (Exception)
        {
        }
        return null;
    }
    #endregion T


    #region 主流程管理
    /// <summary> 初始化SDK </summary>
    public void InitSDKByType(int sdkType)
    {
        IADManager adManager = null;

        switch ((EADSDKType)sdkType)
        {
            case EADSDKType.ADUnionBanner:
                adManager = ADUnionBannerADMgr.GetInstance();
                break;
            case EADSDKType.ADUnionInterstitial:
                adManager = ADUnionInterstitialADMgr.GetInstance();
                break;
            case EADSDKType.ADUnionVideo:
                adManager = ADUnionVideoADMgr.GetInstance();
                break;
            case EADSDKType.GADBanner:
                adManager = GADBanner.GetInstance();
                break;
            case EADSDKType.GADInterstitial:
                adManager = GADInterstitial.GetInstance();
                break;
            case EADSDKType.GADReward:
                adManager = GADReward.GetInstance();
                break;
            case EADSDKType.LGReward:
                adManager = LGRewardADMgr.GetInstance();
                break;
            case EADSDKType.LGFullscreen:
                adManager = LGFullscreenADMgr.GetInstance();
                break;
            case EADSDKType.FBReward:
                adManager = FBReward.GetInstance();
                break;
            case EADSDKType.FBInterstitial:
                adManager = FBInterstitial.GetInstance();
                break;
            case EADSDKType.FBBanner:
                adManager = FBBanner.GetInstance();
                break;
            case EADSDKType.CSJReward:
                adManager = CSJRewardADMgr.GetInstance();
                break;
            case EADSDKType.CSJFullscreen:
                adManager = CSJFullscreenADMgr.GetInstance();
                break;
            case EADSDKType.CSJBanner:
                adManager = CSJBannerADMgr.GetInstance();
                break;
            case EADSDKType.IronSourceInterstitial:
                adManager = IronSourceInterstitialADMgr.GetInstance();
                break;
            case EADSDKType.IronSourceVideo:
                adManager = IronSourceVideoADMgr.GetInstance();
                break;
            case EADSDKType.GDTReward:
                adManager = GDTRewardADMgr.GetInstance();
                break;
            case EADSDKType.GDTInter:
                adManager = GDTInterADMgr.GetInstance();
                break;
            case EADSDKType.GDTBanner:
                adManager = GDTBannerADMgr.GetInstance();
                break;
            default:
                Debug.Log("other ad sdk");
                break;
        }

        if (adManager != null)
        {
            adManager.InitSDK();
            mAdMgrDic[(EADSDKType)sdkType] = new ADMgrInfo() { _adMgr = adManager };
        }
    }


    /// <summary> 加载广告，给下层 </summary>
    public void ADLoad(int sdkType = -1)
    {
        if (!mHasInitSDK)
        {
            return;
        }
        if (sdkType == -1)
        {
            LoadADMultiply();
            return;
        }
        LoadADBySDKType(sdkType);
    }


    /// <summary> 加载全部未缓存的广告 </summary>
    public void LoadADMultiply()
    {
        foreach (var adType in mAllADType)
        {
            if (!HasCahced(adType, EADStyle.None))
            {
                LoadAD(adType, DEFAULT_USER);
            }
        }
    }

    public void LoadADBySDKType(int adType)
    {
        if (adType == -1)
        {
            return;
        }

        bool isCached = HasCahced(adType, EADStyle.None);//判断是否加载过
        if (!isCached)
        {
            LoadAD(adType, DEFAULT_USER);
        }
    }

    /// <summary>
    /// 展示激励广告
    /// </summary>
    public void ADShowReward()
    {
        ADShowBase(EADStyle.RewardVideo);
    }

    /// <summary>
    /// 展示全屏广告
    /// </summary>
    public void ADShowFullScreen()
    {
        ADShowBase(EADStyle.FullScreenVideo);
    }

    /// <summary>
    /// 展示Banner广告
    /// </summary>
    public void ADShowBanner()
    {
        ADShowBase(EADStyle.Banner);
    }

    private void ADShowBase(EADStyle style)
    {
        if (!mHasInitSDK)
        {
            return;
        }

        Action<bool> tryShow = (isShow) =>
        {
            foreach (var type in mAllADType)
            {
                var adType = TryGetOneAD(type, style);
                if (adType != null)
                {
                    if (isShow)
                    {
                        var hasShowAD = ShowADByADType(type);
                        if (hasShowAD)
                        {
                            SingletonComponent<ADMgrListener>.Instance.Clear();
                            break;
                        }
                    }
                    else
                    {
                        if (HasCahced(type, style))
                        {
                            var hasShowAD = ShowADByADType(type);
                            if (hasShowAD)
                            {
                                SingletonComponent<ADMgrListener>.Instance.Clear();
                                break;
                            }
                        }
                        //当某个广告类型没有缓存时，加载
                        else
                        {
                            LoadADBySDKType(type);
                        }
                    }
                }
            }
        };
        SingletonComponent<ADMgrListener>.Instance.Register(tryShow);
        tryShow(false);
    }


    /// <summary>
    /// 强制关闭广告，注意这个会触发Close回调，方便SDK内部做资源管理 e.g.  ADForceClose((int)EADSDKType.ADUnionVideo)
    /// </summary>
    /// <param name="sdkType"></param>
    public void ADForceClose(int sdkType)
    {
        ADMgrInfo adInfo = null;
        mAdMgrDic.TryGetValue((EADSDKType)sdkType, out adInfo);
        if (adInfo != null)
        {
            if (adInfo._adMgr != null)
            {
                adInfo._adMgr.ADClose();
            }
        }
    }

    /// <summary>
    /// cocos调用的canShow接口
    /// </summary>
    /// <param name="adStyle"></param>
    /// <returns></returns>
    public bool HasCached(int adStyle)
    {
        if (!mHasInitSDK)
        {
            return false;
        }
        return HasCachedByStyle((EADStyle)adStyle);
    }
    #endregion

    #region 主逻辑
    /// <summary>
    /// 是否配置了广告
    /// </summary>
    /// <returns></returns>
    public static bool IsConfigAD()
    {
        return mAdMgrDic.Count > 0 ? true : false;
    }

    /// <summary>
    /// 加载广告
    /// </summary>
    /// <param name="sdkType">EADSDKType类型</param>
    /// <param name="userId">用户id{string}</param>
    public void LoadAD(int sdkType, string userId)
    {
        ADMgrInfo adInfo = null;
        mAdMgrDic.TryGetValue((EADSDKType)sdkType, out adInfo);
        if (adInfo != null)
        {
            if (adInfo._adMgr != null)
            {
                adInfo._adMgr.ADLoad(userId);
            }
        }
    }

    /// <summary>
    /// 显示广告
    /// </summary>
    /// <param name="sdkType"></param>
    /// <returns></returns>
    public bool ShowADByADType(int sdkType)
    {
        ADMgrInfo adInfo = null;
        mAdMgrDic.TryGetValue((EADSDKType)sdkType, out adInfo);
        if (adInfo != null)
        {
            if (adInfo._adMgr != null)
            {
                return adInfo._adMgr.ADShow();
            }
        }
        return false;
    }

    /// <summary>
    /// 根据style获取是否有缓存
    /// </summary>
    /// <param name="style"></param>
    /// <returns></returns>
    bool HasCachedByStyle(EADStyle style)
    {
        //遍历
        foreach (var type in mAllADType)
        {
            if (HasCahced(type, style))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 根据sdkType获取是否有缓存
    /// </summary>
    /// <param name="sdkType"></param>
    /// <returns></returns>
    bool HasCachedByType(int sdkType)
    {
        var hasCached = HasCahced(sdkType, EADStyle.None);
        if (hasCached)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 检查指定的广告是否加载
    /// </summary>
    /// <param name="sdkType"></param>
    /// <param name="style"></param>
    /// <returns></returns>
    public bool HasCahced(int sdkType, EADStyle style)
    {
        ADMgrInfo adInfo = null;
        mAdMgrDic.TryGetValue((EADSDKType)sdkType, out adInfo);
        if (adInfo != null)
        {
            if (adInfo._adMgr != null)
            {
                if (style == EADStyle.None)
                {
                    return adInfo._adMgr.HasCached();
                }
                if (style == adInfo._adMgr.ADStyle)
                {
                    return adInfo._adMgr.HasCached();
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 找一个指定类型的广告
    /// </summary>
    /// <param name="sdkType"></param>
    /// <returns></returns>
    ADMgrInfo TryGetOneAD(int sdkType, EADStyle style)
    {
        ADMgrInfo adInfo = null;
        mAdMgrDic.TryGetValue((EADSDKType)sdkType, out adInfo);
        if (adInfo != null && adInfo._adMgr != null)
        {
            if (adInfo._adMgr.ADStyle == style)
            {
                return adInfo;
            }
        }
        return null;
    }

    EADStyle GetADStyle(int sdkType)
    {
        ADMgrInfo adInfo = null;
        mAdMgrDic.TryGetValue((EADSDKType)sdkType, out adInfo);
        if (adInfo != null && adInfo._adMgr != null)
        {
            return adInfo._adMgr.ADStyle;
        }
        return EADStyle.RewardVideo;
    }
    #endregion

}
