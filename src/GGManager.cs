/*
 * Keeps a single GGManager, created on first use and kept across scene loads. The static helpers
 * route Steam achievement calls to it. Later instances destroy themselves in Awake. If
 * SteamManager is not initialised, the instance is kept but deactivated.
 */
using UnityEngine;
using Dreamteck.Splines;
using Steamworks;
using MoreMountains.InfiniteRunnerEngine;
public class GGManager : MonoBehaviour {

    private static GGManager s_Kernel;

    private static GGManager Kernel
    {
        get
        {
            if (s_Kernel == null)
                return new GameObject("SteamAchievementsManger").AddComponent<GGManager>();

            return s_Kernel;
        }
    }

    void Awake()
    {
        if (s_Kernel != null)
        {
            Destroy(gameObject);
            return;
        }

        s_Kernel = this;
        DontDestroyOnLoad(gameObject);

        if (!SteamManager.Initialized)
        {
            gameObject.SetActive(false);
            Debug.LogWarning("SteamManager isn't been initialize.");
        }
    }
    public static void UnlockSteamAchievement(string ID)
    {

        if(!SteamManager.IsDebugging)
        {
            Kernel.TestStreamAchievement(ID);
        }

        
    }

    public static void DEBUG_LockSteamAchievement(string ID)
    {
        
        if (!SteamManager.IsDebugging)
        {
            Kernel.TestStreamAchievement(ID);
        }
    }

    public static bool GetSteamAchievementStatus(string ID)
    {
        // Debug mode reports every achievement as unlocked, so callers such as the jump trigger
        // skip unlocking.
        if(SteamManager.IsDebugging)
        {
            return true;
        }
        else
        {
            Kernel.TestStreamAchievement(ID);
            return Kernel.unlockTest;
        }
        
    }
    private bool unlockTest = false;
    private void TestStreamAchievement(string ID)
    {

    }

    static void OnDestroy()
    {

    }
}
