/*
 * Checks the error paths and edge rules the game rests on: a corrupt save, shop purchase rules, an
 * unknown language and the sound effect pool growing. It also covers ads before any setup, a
 * Player-tagged object with no character, an out-of-range skin, the magnet turned off mid-pull,
 * and bad level data. Each test sets the odd input directly on files, statics or components. It
 * then asserts both the reported log line and that the game keeps going with sane values.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the game rests on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void Save_ACorruptSaveIsReportedAndTheDefaultsStay()
    {
        Directory.CreateDirectory(Path.Combine(Data, "SaveData"));
        // Bytes that cannot be deserialised are written as the save before Restart, so the load at
        // start-up meets them.
        File.WriteAllBytes(Path.Combine(Data, "SaveData", "Save.sav"), new byte[] { 0, 1, 2, 3, 4, 5 });
        Restart();
        Assert.Contains(Log, l => l.StartsWith("Error: Unserializable! Load fall."));
        // After the failed load, coins stay 0 and the music volume stays at 5.
        Assert.Equal((0, 5), (MontaroManager.SaveObject.iDogeCoinCount, SettingData.iMusicVolume));
    }

    [Fact]
    public void Shop_ALockedSkinDoesNotHopAndAnOwnedSkinIsNotChargedAgain()
    {
        MontaroManager.SaveObject.iDogeCoinCount = 500;
        Do("press MainAction", "wait 1", "click CostumeButton", "wait 1");
        Transform skin = Find("Skin3").transform.GetChild(0);
        // rest is the skin's resting height; clicking a locked skin must not lift it.
        float rest = skin.localPosition.y;
        Do("click Skin3", "wait 0.2");
        Assert.Equal(rest, skin.localPosition.y, 3);
        // Skin1 is selected first, then Skin3 is bought through its price button, taking the coins
        // from 500 to 400.
        Do("click Skin1", "click PriceSkin3");
        Assert.Equal(400, MontaroManager.SaveObject.iDogeCoinCount);
        Find<SetSkinSelect>("CostumeCanvas").BuyAndSetSkinUnlock(3);
        // Buying the owned skins 3 and 1 again leaves the count at 400.
        Find<SetSkinSelect>("CostumeCanvas").BuyAndSetSkinUnlock(1);
        Assert.Equal(400, MontaroManager.SaveObject.iDogeCoinCount);
        Do("click Skin3", "wait 0.2");
        // Once Skin3 is owned, clicking it lifts it more than 0.2 above rest.
        Assert.True(skin.localPosition.y > rest + 0.2f);
    }

    [Fact]
    public void Language_AnUnknownValueLeavesThePanelsAndTheShopShowsTheEnglishBack()
    {
        Do("press MainAction", "wait 1");
        string[] shown = Find<LanguageChangePlane>("MainMenuCanvas").Planes();
        // 7 is cast into LanguageSelect, and ChangePlaneEnable must leave the same panels shown.
        SettingData.languageSelect = (SettingData.LanguageSelect)7;
        Find<LanguageChangePlane>("MainMenuCanvas").ChangePlaneEnable();
        Assert.Equal(shown, Find<LanguageChangePlane>("MainMenuCanvas").Planes());
        Do("click CostumeButton", "wait 1");
        Assert.NotNull(Find("BackEnglish"));
    }

    [Fact]
    public void Sfx_ThePoolGrowsWhenEveryVoiceIsBusy()
    {
        var clip = new AudioClip("long", 2);
        for (int i = 0; i < 12; i++) AudioSFXControl.PlayAudio(clip);
        // Twelve two-second clips play at once. AudioManager holds three other children, so 12
        // voices means a childCount of 15.
        Assert.Equal(12, Find("AudioManager").transform.childCount - 3);
        Do("wait 2.1");
        // Once the clips have ended, no SFXAudioGameObject remains.
        Assert.Null(Find("SFXAudioGameObject"));
    }

    [Fact]
    public void Ads_NothingShowsBeforeInitAndUnknownNetworksAreIgnored()
    {
        ADMgr ads = SingletonComponent<ADMgr>.Instance;
        Do("wait 0.1");
        ads.ADShowReward();
        ads.ADLoad();
        Do("wait 2");
        // Show and load are called before anything sets ads up; two seconds later, no log line
        // mentions showing.
        Assert.DoesNotContain(Log, l => l.Contains("showing"));
        ads.ADForceClose((int)EADSDKType.FBBanner);
        Assert.False(ads.ShowADByADType((int)EADSDKType.FBBanner));
        // After a forced close, FBBanner cannot be shown and reports nothing cached.
        Assert.False(ads.HasCahced((int)EADSDKType.FBBanner, EADStyle.None));
    }

    [Fact]
    public void Run_APlayerTaggedThingWithoutACharacterIsNotKilledByTheManhole()
    {
        StartRun();
        GameObject stray = new GameObject("Stray") { tag = "Player" };
        stray.AddComponent<Rigidbody2D>().gravityScale = 0;
        stray.AddComponent<BoxCollider2D>().isTrigger = true;
        // A bare object tagged Player, with a trigger collider and no gravity, waits at x 5 where
        // the manhole house is placed.
        stray.transform.position = new Vector3(5, -2.9f);
        House("ToshiManhole", 5);
        Do("wait 0.1");
        // The stray survives and the game stays in progress.
        Assert.True(stray);
        Assert.Equal(GameManager.GameStatus.GameInProgress, MontaroManager.MMgameManager.Status);
    }

    [Fact]
    public void Run_ASkinOutOfRangeWearsTheOriginalAnimatorWithoutTheMask()
    {
        SettingData.bMaskOn = true;
        GameObject runner = StartRun();
        Do("send Montaro SetSkin 20", "wait 0.1");
        // Skin 20 falls back to SkinOriginalAnimator, yet isOrignalSkin is false and the Mask
        // stays off even with bMaskOn.
        Assert.Equal("SkinOriginalAnimator", runner.GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.False(runner.GetComponent<SkinSelector>().isOrignalSkin);
        Assert.False(runner.transform.Find("Mask").gameObject.activeSelf);
    }

    [Fact]
    public void Coins_TurningTheMagnetOffRecyclesThePulledCoin()
    {
        StartRun();
        CoinManeki magnet = Find<CoinManeki>("Manekineko");
        magnet.Maneiteiru = true;
        Transform group = House("ToshiRich", 1).transform.Find("CoinGroup");
        Until(() => group.GetChild(2).GetChild(0).GetComponent<CoinControl>().Manekareta);
        magnet.Maneiteiru = false;
        // Once the third slot's coin is Manekareta, turning Maneiteiru off deactivates that slot,
        // and the slot keeps its local x of 1.2.
        Until(() => !group.GetChild(2).gameObject.activeSelf, 1);
        Assert.Equal(1.2f, group.GetChild(2).localPosition.x, 3);
    }

    [Fact]
    public void Level_DuplicateHouseCountsAndMissingHoleAnchorsAreReported()
    {
        StartRun();
        GameObject sets = Engine.Prefab("Sets");
        sets.AddComponent<HouseCreateControl>().ListHouseCreateSetting = new List<HouseCreateSet>
        {
            new HouseCreateSet { CreateOnHouseCount = 5, HouseSet = new List<GameObject>() },
            new HouseCreateSet { CreateOnHouseCount = 5, HouseSet = new List<GameObject>() },
        };
        // Both sets share CreateOnHouseCount 5, and instantiating the copy logs an
        // ArgumentException.
        Object.Instantiate(sets);
        Assert.Contains(Log, l => l.StartsWith("ArgumentException"));

        GameObject ground = House("MichiGround", 12, -3.5f);
        ground.GetComponent<CreateHole>().CreateOddsPercentage = 100;
        ground.GetComponent<CreateHole>().HoleName = "Gap";
        Do("wait 0.1");
        Assert.Contains("Warning: No hole name: \"Gap\" exist!", Log);
        // An unknown HoleName logs a warning, and the hole is still created, with no parent.
        Assert.Null(Engine.Live().Single(g => g.name == "HolePiece(Clone)").transform.parent);
    }
}
