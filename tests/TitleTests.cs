/*
 * Plays the title scene and its menus through the Play base's scripted commands. It checks
 * canvases, animation clips, animator parameters, the static SettingData and
 * MontaroManager.SaveObject values, the sounds in Engine.Sounds, the log and Save.sav under Data.
 * Settings are set through the UI or written directly, and Restart then shows which of them come
 * back from storage.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The title scene, played with the host's commands.</summary>
public class TitleTests : Play
{
    /// <summary>
    /// Each canvas has its own DogeCoin text, so the lookup is limited to objects under the named
    /// one.
    /// </summary>
    static string Coins(string canvas) => Find(canvas).GetComponentInChildrenNamed<Text>("DogeCoin").text;

    [Fact]
    public void MainActionFadesTheTitleIntoTheMainMenu()
    {
        MontaroManager.SaveObject.iDogeCoinCount = 42;
        Do("press MainAction");
        Assert.Equal("MenuFadeOut", Find<Animation>("TitleCanvas").clip);
        Assert.Equal("MenuFadeIn", Find<Animation>("MainMenuCanvas").clip);
        // The main menu pads the count to six digits (42 reads 000042), while the costume canvas
        // shows it bare.
        Assert.Equal("000042", Coins("MainMenuCanvas"));
        Assert.Null(Find("MainActionButton"));
        Do("wait 1");
        Assert.Null(Find("TitleCanvas"));
        Assert.NotNull(Find("MainMenuCanvas"));
    }

    [Fact]
    public void CostumeAndOptionsOpenWithTheirFade()
    {
        MontaroManager.SaveObject.iDogeCoinCount = 42;
        Do("press MainAction", "wait 1", "click CostumeButton");
        Assert.Equal("MenuFadeIn", Find<Animation>("CostumeCanvas").clip);
        Assert.Equal("42", Coins("CostumeCanvas"));
        Do("wait 1");
        Assert.Null(Find("MainMenuCanvas"));
        Do("click BackSimpleChinese", "wait 1", "click OptionsButton");
        Assert.Equal("MenuFadeIn", Find<Animation>("OptionsCanvas").clip);
        Do("wait 1");
        Assert.Null(Find("CostumeCanvas"));
        Assert.Null(Find("MainMenuCanvas"));
    }

    [Fact]
    public void LanguageCyclesBothWaysAndTheLayoutFollows()
    {
        Do("press MainAction", "wait 1");
        Assert.Equal(SettingData.LanguageSelect.SimpleChinese, SettingData.languageSelect);
        // Forward from SimpleChinese goes to TraditionalChinese, then English; three steps back
        // from English end on Japanese, so the order runs Japanese, SimpleChinese,
        // TraditionalChinese, English.
        Do("click NextLanguage");
        Assert.Equal(new[] { "PlaneTraditionalChinese" }, Find("MainMenuCanvas").GetComponent<LanguageChangePlane>().Planes());
        Do("click NextLanguage");
        Assert.Equal(SettingData.LanguageSelect.English, SettingData.languageSelect);
        Do("click LastLanguage", "click LastLanguage", "click LastLanguage");
        Assert.Equal(new[] { "PlaneJapanese" }, Find("MainMenuCanvas").GetComponent<LanguageChangePlane>().Planes());
        // Japanese images are 210 wide at x -300: the texts and sliders stand 105 + 81 to their right.
        Assert.Equal(-114f, Find("BestDistance").transform.localPosition.x, 3);
        LanguageChangePlane plane = Find<LanguageChangePlane>("MainMenuCanvas");
        Assert.Equal(-114f, plane.SliderMusicVolume.transform.localPosition.x, 3);
        Assert.Equal(-150f, plane.SliderSFXVolume.transform.localPosition.y, 3);
        Do("click CostumeButton", "wait 1");
        Assert.NotNull(Find("BackJapanese"));
        Assert.Null(Find("BackEnglish"));
        Assert.Null(Find("BackSimpleChinese"));
    }

    [Fact]
    public void VolumeSlidersSetTheSettingsLabelsAndSound()
    {
        Do("press MainAction", "wait 1", "click OptionsButton", "wait 1");
        Assert.Equal(5f, Find<Slider>("MusicSlider").value);
        Do("slide MusicSlider 8", "slide SFXSlider 3", "wait 0.5");
        Assert.Equal((8, 3), (SettingData.iMusicVolume, SettingData.iSFXVolume));
        Assert.Equal(("8", "3"), (Find<Text>("MusicVolume").text, Find<Text>("SFXVolume").text));
        // The music source volume is the setting in tenths, so 8 gives 0.8 and 5 later gives 0.5.
        Assert.Equal(0.8f, Find<AudioSource>("AudioManager").volume, 3);
        Engine.Sounds.Clear();
        Do("click OptionsBack");
        // Engine.Sounds records each clip with its volume to two places; confirm at 0.30 follows
        // the SFX setting of 3, where the default of 5 gives 0.50.
        Assert.Contains("confirm (0.30)", Engine.Sounds);

        Do("wait 1", "click OptionsButton", "wait 1", "slide MusicSlider 0", "click OptionsBack");
        // A music volume of 0 is stored and, after Restart, stays silent rather than being
        // replaced by the default 5.
        Restart();
        Do("press MainAction", "wait 1", "click OptionsButton", "wait 1");
        Assert.Equal(0f, Find<AudioSource>("AudioManager").volume);
        Assert.Equal("0", Find<Text>("MusicVolume").text);
        Do("slide MusicSlider 5", "wait 0.1");
        Assert.Equal(0.5f, Find<AudioSource>("AudioManager").volume, 3);
    }

    [Fact]
    public void SettingsAndProgressAreSavedAndFoundAgain()
    {
        Do("press MainAction", "wait 1", "click NextLanguage", "click OptionsButton", "wait 1", "slide MusicSlider 7", "slide SFXSlider 2");
        // These fields are set directly, and clicking OptionsBack must write them to Save.sav
        // together with the UI settings.
        MontaroManager.SaveObject.iDogeCoinCount = 321;
        MontaroManager.SaveObject.Distance = 456;
        SettingData.bMaskOn = SettingData.bLightCatEnable = SettingData.bUnlockedSkin[3] = true;
        SettingData.iSkinSelect = 3;
        Do("click OptionsBack");
        Assert.True(File.Exists(Path.Combine(Data, "SaveData", "Save.sav")));

        Restart();
        Assert.Equal(SettingData.LanguageSelect.TraditionalChinese, SettingData.languageSelect);
        Assert.Equal((7, 2, 3), (SettingData.iMusicVolume, SettingData.iSFXVolume, SettingData.iSkinSelect));
        Assert.True(SettingData.bMaskOn && SettingData.bLightCatEnable && SettingData.bUnlockedSkin[3]);
        Assert.Equal((321, 456f), (MontaroManager.SaveObject.iDogeCoinCount, MontaroManager.SaveObject.fBestDistance));
        Do("press MainAction", "wait 1", "click OptionsButton", "wait 1");
        Assert.Equal(7f, Find<Slider>("MusicSlider").value);
        Assert.Equal("2", Find<Text>("SFXVolume").text);
    }

    [Fact]
    public void WithoutSteamTheFirstLaunchKeepsTheSavedLanguage()
    {
        // The action given to Restart sets SteamManager.Initialized to false; the language then
        // stays English and the first-time language flag stays false.
        Restart(() => SteamManager.Initialized = false);
        Assert.Equal(SettingData.LanguageSelect.English, SettingData.languageSelect);
        Assert.False(SettingData.bHasFirstTimeSetLanguage);
    }

    [Fact]
    public void TheSkinShopSellsForCoinsOnly()
    {
        MontaroManager.SaveObject.iDogeCoinCount = 150;
        Do("press MainAction", "wait 1", "click CostumeButton", "wait 1");
        Assert.Equal(new Color(0, 0, 0), Find("Skin2").transform.GetChild(0).GetComponent<Image>().color);
        Assert.Equal("100", Find("PriceSkin2").GetComponentInChildrenNamed<Text>("Price").text);
        Engine.Sounds.Clear();
        // Clicking a locked skin plays skinCannotSelect and changes no selection; PriceSkin5
        // cannot be bought with 150 coins, so it plays skinLocked and takes nothing.
        Do("click Skin2", "click PriceSkin5");
        Assert.Equal(0, SettingData.iSkinSelect);
        Assert.Equal(150, MontaroManager.SaveObject.iDogeCoinCount);
        Assert.Contains("skinCannotSelect (0.50)", Engine.Sounds);
        Assert.Contains("skinLocked (0.50)", Engine.Sounds);

        // Buying Skin2 takes 100 of the 150 coins, marks it unlocked in both SettingData and the
        // save object, removes its price tag, writes Save.sav and logs a reward ad.
        Do("click PriceSkin2");
        Assert.Equal(50, MontaroManager.SaveObject.iDogeCoinCount);
        Assert.Equal("50", Coins("CostumeCanvas"));
        Assert.True(SettingData.bUnlockedSkin[2] && MontaroManager.SaveObject.bUnlockedSkin[2]);
        Assert.Null(Find("PriceSkin2"));
        Assert.True(File.Exists(Path.Combine(Data, "SaveData", "Save.sav")));
        Assert.Contains(Log, l => l.StartsWith("CSJReward: showing"));

        Do("click Skin2", "wait 0.1");
        Assert.Equal(2, SettingData.iSkinSelect);
        Assert.Equal("SkinOriginalButtonPressed", Find<Animator>("Skin2").state);
    }

    [Fact]
    public void SkinsHopAndALaunchedSkinShakesTheOthersOff()
    {
        Do("press MainAction", "wait 1", "click CostumeButton", "wait 1");
        Transform skin = Find("SkinOriginal").transform.GetChild(0);
        // The skin picture rests below its parent's origin; a click lifts it more than 0.2 within
        // 0.2 seconds, and it settles back within another second.
        float rest = skin.localPosition.y;
        Assert.True(rest < 0);
        Do("click SkinOriginal", "wait 0.2");
        Assert.True(skin.localPosition.y > rest + 0.2f);
        Do("wait 1");
        Assert.Equal(rest, skin.localPosition.y, 2);

        // Sixty quick clicks launch the skin; after 8 seconds it is Locked, and within the next 20
        // it lands, with Skin2 gone while Skin1 and itself remain.
        for (int i = 0; i < 60; i++) Do("click SkinOriginal");
        Do("wait 8");
        Assert.True(Find<ClickToJump>("SkinOriginal").Locked);
        Engine.Sounds.Clear();
        Do("wait 20");
        Assert.Contains("skinLand (0.50)", Engine.Sounds);
        Assert.NotNull(Find("SkinOriginal"));
        Assert.Null(Find("Skin2"));
        Assert.NotNull(Find("Skin1"));

        Engine.Sounds.Clear();
        Do("click BackSimpleChinese", "wait 1", "click CostumeButton", "wait 1");
        // Reopening the costume canvas brings the removed skins back with exactly 17 skinDrop
        // sounds, and Skin2 is shown again with its Plane active.
        Assert.Equal(17, Engine.Sounds.Count(s => s.StartsWith("skinDrop")));
        Assert.NotNull(Find("Skin2"));
        Assert.True(Find("Skin2").transform.Find("Plane").gameObject.activeSelf);
    }

    [Fact]
    public void ClickingTheTitleMaskTogglesIt()
    {
        Do("click TitleMask");
        Assert.True(SettingData.bMaskOn);
        Assert.NotNull(Find("Mask"));
        Do("click TitleMask");
        Assert.False(SettingData.bMaskOn);
        Assert.Null(Find("Mask"));
    }

    [Fact]
    public void TheFishCanLaysTheWallCatDownToBeThrownIntoTheBin()
    {
        // The click removes FishCan, gives FishCanBig a gravity scale of 1.6 and sets WallCat's
        // LayDown flag.
        Do("click FishCan");
        Assert.Null(Find("FishCan"));
        Assert.Equal(1.6f, Find<Rigidbody2D>("FishCanBig").gravityScale);
        Assert.True(Find<Animator>("WallCat").GetBool("LayDown"));
        // After SetCanBeThrow, each drag by (3, 2.5) throws the cat at the bin; up to 8 throws are
        // allowed for Count to reach 4, and catExplosive must not sound before then.
        Do("send WallCat SetCanBeThrow");
        Engine.Sounds.Clear();
        for (int i = 0; i < 8 && Find<Animator>("RecycleBin").GetInteger("Count") < 4; i++)
        {
            Assert.DoesNotContain("catExplosive (0.50)", Engine.Sounds);
            Do("drag WallCat 3 2.5", "wait 3");
        }
        Assert.Equal(4, Find<Animator>("RecycleBin").GetInteger("Count"));
        Assert.Contains("catExplosive (0.50)", Engine.Sounds);
        Do("send RecycleBin SetHasExplosive");
        for (int i = 0; i < 3; i++) Do("drag WallCat 3 2.5", "wait 3");
        Assert.Equal(4, Find<Animator>("RecycleBin").GetInteger("Count"));
    }

    [Fact]
    public void TitleToysAnswerThePointer()
    {
        Do("click DogeHole");
        Assert.InRange(Find<Animator>("DogeHole").GetInteger("Skin"), 1, 3);
        Do("send DogeHole SetHasAction");
        Assert.True(Find<Animator>("DogeHole").GetBool("HasAction"));
        for (int i = 0; i < 7; i++) Do("click DogeLay");
        Assert.True(Find<Animator>("DogeLay").GetBool("Sit"));

        float y = Find("TitleBird").transform.position.y;
        Do("click TitleBird", "wait 1");
        // A clicked bird falls more than one unit within a second and spawns a HitEffect clone.
        Assert.True(Find("TitleBird").transform.position.y < y - 1);
        Assert.Contains(Engine.Live(), g => g.name == "HitEffect(Clone)");

        Vector3 fish = Find("Fish").transform.position;
        Do("drag Fish -2 0", "wait 0.5");
        Assert.True(Find("Fish").transform.position.x > fish.x + 0.5f);

        // The backdrop moves on its own, and after 10 more seconds the runner is still within 7
        // units of x = 0.
        float backdrop = Find("Backdrop").transform.position.y;
        Do("wait 0.3");
        Assert.NotEqual(backdrop, Find("Backdrop").transform.position.y);
        Do("wait 10");
        Assert.InRange(Find("TitleRunner").transform.position.x, -7f, 7f);
    }

    [Fact]
    public void MusicPicksAnotherSongFadesInAndCanFadeOut()
    {
        int first = AudioBGMControl.currentBGM;
        Do("wait 0.2");
        // The music fades in: it is between 0.05 and 0.2 after 0.2 seconds, and at 0.5 a second
        // later.
        Assert.InRange(Find<AudioSource>("AudioManager").volume, 0.05f, 0.2f);
        Do("wait 1");
        Assert.Equal(0.5f, Find<AudioSource>("AudioManager").volume, 3);
        Engine.LoadScene("MainScene");
        // Loading MainScene picks a different song from the one the title started with.
        Assert.NotEqual(first, AudioBGMControl.currentBGM);
        Do("wait 1.2");
        AudioBGMControl.CallFadeOut(0.1f);
        Do("wait 1");
        Assert.True(Find<AudioSource>("AudioManager").volume < 0.01f);
    }

    [Fact]
    public void SoundEffectsFromThePool()
    {
        Do("press MainAction", "wait 1");
        Engine.Sounds.Clear();
        Do("click NextLanguage", "click CostumeButton");
        Assert.Equal(new[] { "select (0.50)", "confirm (0.50)" }, Engine.Sounds.Take(2));
        Engine.Sounds.Clear();
        AudioClip score = new AudioClip("score", 0.3f), jk = new AudioClip("scoreJk", 0.2f);
        AudioSFXControl.PlayAudio(score);
        AudioSFXControl.PlayAudio(score);
        AudioSFXControl.PlayAudio(score, 50);
        for (int i = 0; i < 3; i++) AudioSFXControl.PlayAudio(jk);
        // Repeats of one clip are recorded quieter (0.50, then 0.42), passing 50 gives 0.25, and
        // of three scoreJk calls only one is recorded at once, the other two within half a second.
        Assert.Equal(new[] { "score (0.50)", "score (0.42)", "score (0.25)", "scoreJk (0.50)" }, Engine.Sounds);
        Do("wait 0.5");
        Assert.Equal(3, Engine.Sounds.Count(s => s.StartsWith("scoreJk")));
        Do("wait 0.5");
        // A second later SFXAudioGameObject is gone, and the next play starts over at 0.50.
        Assert.Null(Find("SFXAudioGameObject"));
        AudioSFXControl.PlayAudio(score);
        Assert.Equal("score (0.50)", Engine.Sounds.Last());
    }

    [Fact]
    public void ExitQuits()
    {
        Do("press MainAction", "wait 1", "click ExitButton");
        Assert.True(Engine.QuitRequested);
        Assert.Contains("Exit Game.", Log);
    }
}

static class Lookup
{
    /// <summary>
    /// Names of the active language planes among the four; the tests expect exactly one after a
    /// language change.
    /// </summary>
    public static string[] Planes(this LanguageChangePlane l) =>
        new[] { l.PlaneEnglish, l.PlaneJapanese, l.PlaneSimpleChinese, l.PlaneTraditionalChinese }.Where(p => p.activeSelf).Select(p => p.name).ToArray();

    /// <summary>
    /// Searches every live object for an active one with this name under root and returns the first
    /// that has a T; First throws InvalidOperationException when none does.
    /// </summary>
    public static T GetComponentInChildrenNamed<T>(this GameObject root, string name) =>
        Engine.Live().Where(g => g.name == name && g.activeInHierarchy && IsUnder(g.transform, root.transform)).Select(g => g.GetComponent<T>()).First(c => c != null);

    static bool IsUnder(Transform t, Transform root)
    {
        // Walks up the parent chain, so root itself counts as under root.
        for (; t != null; t = t.parent) if (t == root) return true;
        return false;
    }
}
