/*
 * Drives the game with scripted presses, clicks and waits, then checks the log, the save data and
 * the scene for what the ads manager and the Steam achievements object did. The ad tests pin the
 * timing: the three configured networks have initialised and loaded a test ad by 1.5 s, the banner
 * first shows between 9.9 s and 10.1 s, and a reward pays 100 coins about five seconds after its
 * click. The Steam test restarts the game under changed Steam flags to see when the achievements
 * object exists.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The ads and the Steam achievements.</summary>
public class AdsAndSteamTests : Play
{
    static ADMgr Ads => SingletonComponent<ADMgr>.Instance;

    [Fact]
    public void TheConfiguredNetworksLoadABannerShowsAndARewardPays()
    {
        Assert.False(Ads.HasCached((int)EADStyle.Banner));
        Do("wait 1.5");
        foreach (string network in new[] { "CSJFullscreen", "CSJReward", "CSJBanner" })
        {
            // The key and the position are the literal placeholder texts, and the position part
            // drops the network's first three letters, so CSJBanner expects YOUR_BANNER_POS_ID.
            Assert.Contains($"{network}: initialised, app key YOUR_APP_KEY, position YOUR_{network.Substring(3).ToUpper()}_POS_ID", Log);
            Assert.Contains($"{network}: test ad loaded", Log);
        }
        Assert.True(ADMgr.IsConfigAD());
        Do("wait 8.4");
        Assert.DoesNotContain(Log, l => l.StartsWith("CSJBanner: showing"));
        Do("wait 0.2");
        Assert.Contains("CSJBanner: showing a Banner test ad", Log);

        Do("press MainAction", "wait 1", "click CostumeButton", "wait 1");
        Assert.Equal("获得狗币\n100", Find("WatchAdButton").GetComponentInChildrenNamed<Text>("Label").text);
        // Two clicks give two rewards paid one after the other: none 4 s after the clicks, 100 at
        // 5.1 s and 200 at 11.1 s.
        Do("click WatchAdButton", "click WatchAdButton", "wait 4");
        Assert.Equal(0, MontaroManager.SaveObject.iDogeCoinCount);
        Do("wait 1.1");
        Assert.Equal(100, MontaroManager.SaveObject.iDogeCoinCount);
        Do("wait 6");
        Assert.Equal(200, MontaroManager.SaveObject.iDogeCoinCount);
        Assert.DoesNotContain(Log, l => l.Contains("Exception"));
    }

    [Fact]
    public void AShowWithNothingCachedWaitsForTheLoad()
    {
        Do("wait 0.3");
        Assert.False(Ads.HasCached((int)EADStyle.RewardVideo));
        // Asked for before any reward is cached, the show is held until the load, then happens
        // exactly once.
        Ads.ADShowReward();
        Assert.DoesNotContain(Log, l => l.StartsWith("CSJReward: showing"));
        Do("wait 1");
        Assert.Single(Log, l => l.StartsWith("CSJReward: showing"));
        Do("wait 1");
        Assert.Single(Log, l => l.StartsWith("CSJReward: showing"));
    }

    [Fact]
    public void ForceCloseCachedChecksAndANetworkMadeByType()
    {
        Do("wait 1.5");
        Assert.True(Ads.HasCached((int)EADStyle.FullScreenVideo));
        Ads.ADShowFullScreen();
        Assert.False(Ads.HasCahced((int)EADSDKType.CSJFullscreen, EADStyle.None));
        Ads.ADForceClose((int)EADSDKType.CSJFullscreen);
        Assert.Contains("CSJFullscreen: test ad closed", Log);
        // A forced close must end the run, so six seconds later no finished line has been logged.
        Do("wait 6");
        Assert.DoesNotContain("CSJFullscreen: test ad finished", Log);

        Ads.InitSDKByType((int)EADSDKType.GADReward);
        Assert.Contains(Log, l => l.StartsWith("GADReward: initialised"));
        Ads.LoadAD((int)EADSDKType.GADReward, ADMgr.DEFAULT_USER);
        Do("wait 1.1");
        Assert.True(Ads.HasCahced((int)EADSDKType.GADReward, EADStyle.RewardVideo));
        Assert.False(Ads.HasCahced((int)EADSDKType.GADReward, EADStyle.Banner));
        Ads.InitSDKByType(99);
        Assert.Contains("other ad sdk", Log);
    }

    [Fact]
    public void MilestonesReachTheAchievementsManagerWithSteamRunning()
    {
        Do("press MainAction");
        Assert.True(Find("SteamAchievementsManger").activeInHierarchy);

        Restart(() => SteamManager.Initialized = false);
        Do("press MainAction");
        Assert.Contains("Warning: SteamManager isn't been initialize.", Log);
        Assert.Null(Find("SteamAchievementsManger"));

        Restart(() => SteamManager.IsDebugging = true);
        Do("press MainAction");
        Assert.DoesNotContain(Engine.Live(), g => g.name == "SteamAchievementsManger");

        Restart();
        GameObject runner = StartRun();
        // With the manager destroyed, the jump launched by the house item must leave it present
        // again.
        Object.Destroy(Find("SteamAchievementsManger"));
        House("ToshiRich", 0);
        Until(() => runner.GetComponent<MoreMountains.InfiniteRunnerEngine.Jumper>().JumpedByItem);
        Assert.True(runner.GetComponent<Rigidbody2D>().velocity.y > 2);
        Assert.NotNull(Find("SteamAchievementsManger"));
    }
}
