/*
 * Builds the title scene from code: camera, an audio manager with three title songs, the event
 * system, the ad managers, the fade panel and four menu canvases, of which only the title canvas
 * starts active. Every canvas's MenuChange gets the same three target canvases, and buttons chain
 * sound, save and fade calls in click order. The main menu holds one panel per language, and the
 * costume canvas one button per skin whose handlers call the shop with that skin's index. The
 * options canvas holds the volume sliders that the main menu's LanguageChangePlane is also given.
 * The title toys are placed last.
 */
using System.Linq;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Make;

/// <summary>Builds "MainScene", the title: its canvases, menus, shop, options and title toys.</summary>
static class TitleScene
{
    /// <summary>
    /// The order matters: it is the order of the main menu's first four children and of the costume
    /// back buttons.
    /// </summary>
    static readonly string[] Languages = { "English", "Japanese", "SimpleChinese", "TraditionalChinese" };
    /// <summary>
    /// A skin's index in this array is the number its buttons pass to SetSkinSelect.
    /// </summary>
    public static readonly string[] SkinButtons =
        { "SkinOriginal", "Skin1", "Skin2", "Skin3", "Skin4", "Skin5", "Skin6", "Skin7", "Skin8",
          "SkinOld1", "SkinOld2", "SkinOld3", "SkinOld4", "SkinOld5", "SkinOld6", "SkinOld7", "SkinOld8" };

    public static void Build()
    {
        GameObject cam = Camera();
        GameObject audio = AudioManager("title1", "title2", "title3");
        SaveOptions save = audio.Get<SaveOptions>();
        // The event system carries DontDestory.
        Obj("EventSystem").With<EventSystem>().With<DontDestory>();
        Obj("ADMgr").With<ADMgr>();
        Obj("ADManager1").With<ADManager1>();
        FadeAndLoad fade = FadePanel();

        // Only the title canvas starts active; the other three are built inactive by Menu.
        GameObject title = Menu("TitleCanvas", true);
        Label(title, "PressToStart", "Press MainAction");
        GameObject mainMenu = Menu("MainMenuCanvas", false);
        GameObject costume = Menu("CostumeCanvas", false);
        GameObject options = Menu("OptionsCanvas", false);
        // Every canvas's MenuChange points at the same three canvases, so any menu can fade to any
        // other.
        foreach (GameObject canvas in new[] { title, mainMenu, costume, options })
        {
            MenuChange m = canvas.Get<MenuChange>();
            m.MainMenuCanvas = mainMenu; m.CostumeCanvas = costume; m.OptionsCanvas = options;
        }
        GameObject touchButton = Obj("MainActionButton").Anim(("ButtonFadeOut", 0.3f, null)).With<HideButton>().With<Button>();
        Obj("InputManager").With<InputManager>(i => { i.canvasTitle = title.Get<Canvas>(); i.MainActionButton = touchButton; });
        // InputManager.Instance is read when the button is clicked, not when the scene is built.
        touchButton.Get<Button>().onClick.AddListener(() => InputManager.Instance.MainActionButtonDown());

        // Main menu: a panel per language, each placing the texts and sliders beside its own images.
        MenuChange mainChange = mainMenu.Get<MenuChange>();
        for (int i = 0; i < Languages.Length; i++)
        {
            GameObject plane = Obj("Plane" + Languages[i], mainMenu);
            // Widths fall by 30 per language: 240, 210, 180, 150, so each panel's images have a
            // different size.
            float width = 240 - 30 * i;
            // The local function is declared inside the loop, so each panel's images use that
            // pass's plane and width.
            Image image(string name, float y) => Obj(name, plane, -300, y).With<Image>(im => im.rectTransform.sizeDelta = new Vector2(width, 40)).Get<Image>();
            plane.With<PositionDistanceAndCoinImage>(p => { p.BestDistanceImage = image("BestDistanceImage", 100); p.LastDistanceImage = image("LastDistanceImage", 50); p.DogeCoinImage = image("DogeCoinImage", 0); })
                 .With<PositionVolumeImage>(p => { p.ImageMusecVolume = image("MusicVolumeImage", -100); p.ImageSFXVolume = image("SFXVolumeImage", -150); });
        }
        // Sliders run from 0 to 10 and live on the options canvas.
        Slider slider(string name, float y) => Obj(name, options, 0, y).With<Slider>(s => s.maxValue = 10).Get<Slider>();
        Slider music = slider("MusicSlider", -100), sfx = slider("SFXSlider", -150);
        mainMenu.With<LanguageChangePlane>(l =>
        {
            // GetChild relies on the language panels being mainMenu's first four children, created
            // in Languages order; the labels made in this setter come after them.
            l.PlaneEnglish = mainMenu.transform.GetChild(0).gameObject; l.PlaneJapanese = mainMenu.transform.GetChild(1).gameObject;
            l.PlaneSimpleChinese = mainMenu.transform.GetChild(2).gameObject; l.PlaneTraditionalChinese = mainMenu.transform.GetChild(3).gameObject;
            l.BestDistanceText = Label(mainMenu, "BestDistance", "000 000 000"); l.LastDistanceText = Label(mainMenu, "LastDistance", "000 000 000");
            l.DogeCoinText = Label(mainMenu, "DogeCoin"); l.SliderMusicVolume = music; l.SliderSFXVolume = sfx;
        });
        LanguageChangePlane language = mainMenu.Get<LanguageChangePlane>();
        OptionButton sounds = mainMenu.With<OptionButton>(o => { o.SelectSfx = Clip("select"); o.ConfirmSfx = Clip("confirm"); }).Get<OptionButton>();
        // Start plays the confirm sound, saves, then fades out toward the run.
        Button(mainMenu, "StartButton", 0, -250, sounds.PlayOptionConfirmAudioSfx, save.CallDoSaveGame, fade.FadeOutToGamming);
        Button(mainMenu, "CostumeButton", 0, -300, sounds.PlayOptionConfirmAudioSfx, mainChange.FadeOutTheMenu, mainChange.FadeInCostumeCanvas);
        Button(mainMenu, "OptionsButton", 0, -350, sounds.PlayOptionConfirmAudioSfx, mainChange.FadeOutTheMenu, mainChange.FadeInOptionsCanvas);
        Button(mainMenu, "NextLanguage", 200, 200, sounds.PlayOptionSelectAudioSfx, language.ToSelectNextLanguage);
        Button(mainMenu, "LastLanguage", -200, 200, sounds.PlayOptionSelectAudioSfx, language.ToSelectLastLanguage);
        // The save listener is added here, before DoExitGame below, so the game saves before it
        // exits.
        GameObject exit = Button(mainMenu, "ExitButton", 0, -400, save.CallDoSaveGame).With<ExitGame>();
        exit.Get<Button>().onClick.AddListener(exit.Get<ExitGame>().DoExitGame);

        // Costume shop: 17 skin buttons (children Skin, Plane and a price tag holding its text).
        SetSkinSelect shop = costume.With<SetSkinSelect>(s =>
        {
            s.DogeCoinText = Label(costume, "DogeCoin");
            s.AudioSfxSkinSelect = Clip("skinSelect"); s.AudioSfxSkinUnlock = Clip("skinUnlock");
            s.AudioSfxSkinCannotSelect = Clip("skinCannotSelect"); s.AudioSfxSkinLocked = Clip("skinLocked");
        }).Get<SetSkinSelect>();
        MenuChange costumeChange = costume.Get<MenuChange>();
        // The index is copied into skin so that each closure keeps its own number rather than the
        // loop's last value.
        for (int i = 0; i < SkinButtons.Length; i++)
        {
            int skin = i;
            // Buttons sit 0.85 apart starting at -6.8, so the seventeenth lands at -6.8 + 0.85 *
            // 16 = 6.8, mirroring the first.
            GameObject b = Obj(SkinButtons[i], costume, -6.8f + 0.85f * i, -1).With<Animator>().With<ClickToJump>().Sound("skinLand", 0.3f);
            Obj("Skin", b, 0, 0.2f).With<Image>().Body().Box(0.7f, 0.8f, false).With<SkinDropDelay>().Sound("skinDrop", 0.3f);
            Obj("Plane", b, 0, -0.6f).Box(0.8f, 0.2f, false);
            // The price tag buys that skin by index and starts hidden.
            GameObject priceTag = Button(b, "Price" + SkinButtons[i], 0, -0.9f, () => shop.BuyAndSetSkinUnlock(skin));
            Label(priceTag, "Price");
            priceTag.Off();
            // A click selects the skin first, then makes the button jump.
            b.With<Button>(button => { button.onClick.AddListener(() => shop.SetSelectSkin(skin)); button.onClick.AddListener(b.Get<ClickToJump>().ClickJump); });
            // Fields are found by name, as "btn" plus the button name, with Original written
            // Orignal: SkinOriginal maps to btnSkinOrignal and Skin3 to btnSkin3. A name with no
            // matching field makes GetField return null, and the build stops there.
            typeof(SetSkinSelect).GetField("btn" + SkinButtons[i].Replace("Original", "Orignal")).SetValue(shop, b.Get<Button>());
        }
        // One back button per language, all at the same spot, in Languages order, which is the
        // order in which the shop's fields are assigned.
        GameObject[] backs = Languages.Select(l => Button(costume, "Back" + l, -6, 3, shop.SetAllButtonNormal, save.CallDoSaveGame,
            costumeChange.FadeOutTheMenu, costumeChange.FadeInMainMenu)).ToArray();
        shop.BackEnglish = backs[0]; shop.BackJapanese = backs[1]; shop.BackSimpleChinese = backs[2]; shop.BackTraditional = backs[3];
        // SingletonComponent<ADMgr>.Instance is read when the button is clicked.
        GameObject watchAd = Button(costume, "WatchAdButton", 5, 3, () => SingletonComponent<ADMgr>.Instance.ADShowReward());
        Text adLabel = Label(watchAd, "Label");
        watchAd.With<AddCoin>(a => a.m_pDNAText = adLabel);

        // Options: the volume sliders and their labels.
        MenuChange optionsChange = options.Get<MenuChange>();
        options.With<SetSliderVolume>(s =>
        {
            s.AudioManager = audio; s.sliderMusicVolume = music; s.slidesSFXVolume = sfx;
            // Both volume labels start at "0" and sit to the right of their sliders.
            s.textMusicVolume = Label(options, "MusicVolume", "0", 300, -100); s.textSFXVolume = Label(options, "SFXVolume", "0", 300, -150);
        });
        SetSliderVolume volume = options.Get<SetSliderVolume>();
        // The listeners are added after SetSliderVolume exists, so any change to a slider,
        // including one made by the slide command, goes through it.
        music.onValueChanged.AddListener(volume.ChnageMusicVolume);
        sfx.onValueChanged.AddListener(volume.ChnageSFXVolume);
        // The options back button saves, then fades back to the main menu.
        Button(options, "OptionsBack", -6, 3, sounds.PlayOptionConfirmAudioSfx, save.CallDoSaveGame, optionsChange.FadeOutTheMenu, optionsChange.FadeInMainMenu)
            .With<GetFocusOnEnable>();

        // The title toys.
        Obj("TitleFloor", null, 0, -4.5f).Box(16, 1, false);
        Obj("Backdrop", null, 0, 0).With<Scroller>(s => s.scrollSpeed = 0.5f);
        GameObject fishCanBig = Obj("FishCanBig", null, -5, 3).Body().Box(0.8f, 0.8f, false).Sprite().Off();
        // The wall cat is tagged Player and its drag starts disabled.
        GameObject wallCat = Obj("WallCat", null, -3, 2.5f).Tag("Player").Sprite().Body().Box(0.8f, 0.8f, false).With<Animator>()
            .With<TitleWallCatControl>().With<TestOneFingerDrag>(d => { d.method = TestOneFingerDrag.DragMethod.SmoothDamp; d.isTitleCat = true; d.speedDelta = 0.2f; d.maxSpeed = 10; d.decelerate = 3; d.enabled = false; });
        // The fish can is given the hidden big can and the wall cat.
        Obj("FishCan", null, -5, 2).Sprite().Box(0.6f, 0.6f).With<TitleFishCanControl>(f => { f.FishCanBig = fishCanBig; f.TitleWallCat = wallCat; });
        Obj("RecycleBin", null, 3, 2.5f).Sprite().Box(1, 1).With<Animator>().Sound("bounce").With<TitleRecycleCatControl>(r => r.CatExplosive = Clip("catExplosive"));
        Obj("DogeHole", null, 2, -3.5f).Box(1, 1).With<Animator>().With<TitleDogeHoleControl>();
        Obj("DogeLay", null, 4, -3.5f).Box(1, 1).With<Animator>().With<TitleDogeLayControl>();
        // The title runner moves right from the left edge.
        Obj("TitleRunner", null, -7, -3.5f).Sprite().With<MovingObject>(m => m.Direction = Vector3.right).With<TitlePlayerControl>();
        GameObject titleMask = Obj("TitleMask", null, 0, -2).Box(0.6f, 0.6f);
        titleMask.With<MaskOpen>(m => m.MaskObj = Obj("Mask", titleMask).Sprite());
        GameObject hitEffect = Prefab("HitEffect").Sprite().With<MovingObject>();
        Obj("TitleBird", null, 6, 3).Sprite().Body().Box(0.6f, 0.6f).With<Animator>()
            .With<HitDownByMouse>(h => { h.HitAudioClips = Clips("hit1", "hit2", "hit3"); h.HitEffect = hitEffect; });
        // The fish is dragged by force, using the scene camera to map the pointer.
        Obj("Fish", null, -6, 0).Sprite().Body().Box(0.6f, 0.6f, false)
            .With<OneFingerDragUI>(d => { d.method = OneFingerDragUI.DragMethod.Force; d.UICamera = cam.Get<Camera>(); });
    }

    /// <summary>A menu canvas with MenuChange and its fade clips; fading out ends in SetDisableTheMenu.</summary>
    static GameObject Menu(string name, bool active)
    {
        // The fade-out clip's end event calls SetDisableTheMenu.
        GameObject canvas = Obj(name).With<Canvas>().Anim(("MenuFadeOut", 0.5f, "SetDisableTheMenu"), ("MenuFadeIn", 0.5f, null)).With<MenuChange>();
        // Inactive canvases cannot be found by name until a MenuChange fade turns them on.
        return active ? canvas : canvas.Off();
    }
}
