/*
 * Runs the skin selection screen. It highlights the button of the skin held in
 * SettingData.iSkinSelect, lets players pick unlocked skins, and buys locked skins with the coin
 * count from the save. Skin numbers 0–16 map to the seventeen buttons in field order, with
 * btnSkinOrignal as 0 and btnSkin1 as 1, matching the indices of SettingData's unlock and price
 * arrays. Update redraws the highlight when the selected skin changes, and setting CurrentSkin to
 * -1 forces that redraw on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetSkinSelect : MonoBehaviour
{
    public Button btnSkinOrignal;
    public Button btnSkin1;
    public Button btnSkin2;
    public Button btnSkin3;
    public Button btnSkin4;
    public Button btnSkin5;
    public Button btnSkin6;
    public Button btnSkin7;
    public Button btnSkin8;
    public Button btnSkinOld1;
    public Button btnSkinOld2;
    public Button btnSkinOld3;
    public Button btnSkinOld4;
    public Button btnSkinOld5;
    public Button btnSkinOld6;
    public Button btnSkinOld7;
    public Button btnSkinOld8;
    /// <summary>
    /// Highest skin index. CheckUnLock loops from 0 through this value inclusive, which covers all
    /// 17 skins.
    /// </summary>
    const int DefaultSkinCount = 16;

    public Text DogeCoinText;

    public GameObject BackEnglish;
    public GameObject BackJapanese;
    public GameObject BackSimpleChinese;
    public GameObject BackTraditional;

    public AudioClip AudioSfxSkinSelect;
    public AudioClip AudioSfxSkinUnlock;
    public AudioClip AudioSfxSkinCannotSelect;
    public AudioClip AudioSfxSkinLocked;
    /// <summary>
    /// Button currently shown as pressed. Update reads it every frame, so Start and ResetButtons
    /// seed it with btnSkin1.
    /// </summary>
    private Button CurrentBotton;
    /// <summary>
    /// Skin index the highlight was last drawn for. -1 matches no skin, so the next Update redraws.
    /// </summary>
    private int CurrentSkin = -1;

    /// <summary>
    /// Set once the other buttons have been shaken, so the shake happens at most once per enable.
    /// </summary>
    private bool Shaked = false;
    /// <summary>
    /// While true, Update leaves the highlight alone. SetAllButtonNormal sets it and OnEnable
    /// clears it.
    /// </summary>
    private bool BeingDisabled = false;

    // Start is called before the first frame update
    void Start()
    {
        CurrentBotton = btnSkin1;
    }

    void OnGUI()
    {
        
    }

    void Update()
    {
        if (!Shaked)
        {
            // Shakes every button except btnSkin1, once, when the current button's ClickToJump
            // reports both CanShakeOtherSkin and ToShake.
            if (CurrentBotton.GetComponent<ClickToJump>().CanShakeOtherSkin)
            {
                if(CurrentBotton.GetComponent<ClickToJump>().ToShake)
                {
                    btnSkinOrignal.GetComponent<ClickToJump>().ShakeIt();
                    btnSkin2.GetComponent<ClickToJump>().ShakeIt();
                    btnSkin3.GetComponent<ClickToJump>().ShakeIt();
                    btnSkin4.GetComponent<ClickToJump>().ShakeIt();
                    btnSkin5.GetComponent<ClickToJump>().ShakeIt();
                    btnSkin6.GetComponent<ClickToJump>().ShakeIt();
                    btnSkin7.GetComponent<ClickToJump>().ShakeIt();
                    btnSkin8.GetComponent<ClickToJump>().ShakeIt();
                    btnSkinOld1.GetComponent<ClickToJump>().ShakeIt();
                    btnSkinOld2.GetComponent<ClickToJump>().ShakeIt();
                    btnSkinOld3.GetComponent<ClickToJump>().ShakeIt();
                    btnSkinOld4.GetComponent<ClickToJump>().ShakeIt();
                    btnSkinOld5.GetComponent<ClickToJump>().ShakeIt();
                    btnSkinOld6.GetComponent<ClickToJump>().ShakeIt();
                    btnSkinOld7.GetComponent<ClickToJump>().ShakeIt();
                    btnSkinOld8.GetComponent<ClickToJump>().ShakeIt();
                    Shaked = true;
                }
            }
        }




        if(!BeingDisabled)
        {
            // Redraws only on change: the old button goes back to Normal and the new one is
            // pressed. A value outside 0–16 matches no case, so the previous button is pressed
            // again.
            if (CurrentSkin != SettingData.iSkinSelect)
            {
                
                CurrentSkin = SettingData.iSkinSelect;
                CurrentBotton.animator.SetTrigger("Normal");
                switch (CurrentSkin)
                {
                    case 0:
                        CurrentBotton = btnSkinOrignal;
                        break;
                    case 1:
                        CurrentBotton = btnSkin1;
                        break;
                    case 2:
                        CurrentBotton = btnSkin2;
                        break;
                    case 3:
                        CurrentBotton = btnSkin3;
                        break;
                    case 4:
                        CurrentBotton = btnSkin4;
                        break;
                    case 5:
                        CurrentBotton = btnSkin5;
                        break;
                    case 6:
                        CurrentBotton = btnSkin6;
                        break;
                    case 7:
                        CurrentBotton = btnSkin7;
                        break;
                    case 8:
                        CurrentBotton = btnSkin8;
                        break;
                    case 9:
                        CurrentBotton = btnSkinOld1;
                        break;
                    case 10:
                        CurrentBotton = btnSkinOld2;
                        break;
                    case 11:
                        CurrentBotton = btnSkinOld3;
                        break;
                    case 12:
                        CurrentBotton = btnSkinOld4;
                        break;
                    case 13:
                        CurrentBotton = btnSkinOld5;
                        break;
                    case 14:
                        CurrentBotton = btnSkinOld6;
                        break;
                    case 15:
                        CurrentBotton = btnSkinOld7;
                        break;
                    case 16:
                        CurrentBotton = btnSkinOld8;
                        break;
                }
                CurrentBotton.animator.SetTrigger("Press");
                // Play jumps straight into the pressed state instead of waiting on the trigger's
                // transition.
                CurrentBotton.animator.Play(@"SkinOriginalButtonPressed");
            }
        }
    }

    // Set Skin
    public void SetSelectSkin(int iSkin)
    {

        // A locked skin only gets the refusal sound. An unlocked pick is stored in SettingData and
        // shown by the next Update. The index is not range-checked, so values outside 0–16 throw.
        if (!SettingData.bUnlockedSkin[iSkin])
        {
            if (AudioSfxSkinCannotSelect != null)
            { AudioSFXControl.PlayAudio(AudioSfxSkinCannotSelect); }
            return;
        }
        SettingData.iSkinSelect = iSkin;
        if(AudioSfxSkinSelect != null)
        { AudioSFXControl.PlayAudio(AudioSfxSkinSelect); }
    }

    /// <summary>
    /// Marks a skin unlocked in SettingData only, and plays the unlock sound the first time. A skin
    /// that is already unlocked is left as it is and makes no sound.
    /// </summary>
    public void SetSkinUnlock(int iSkin)
    {

        if (!SettingData.IsSkinUnlock(iSkin)) 
        {
            SettingData.SetSkinUnlock(iSkin);
            if (AudioSfxSkinUnlock != null)
            {
                AudioSFXControl.PlayAudio(AudioSfxSkinUnlock);
            }
        }
    }

    public void BuyAndSetSkinUnlock(int iSkin)
    {
        // ADShowReward is called before any check, so it runs even when the skin is already owned
        // or the coins fall short.
        SingletonComponent<ADMgr>.Instance.ADShowReward();
        if (SettingData.IsSkinUnlock(iSkin))
        {
            return;
        }
        // With 250 coins and skin 5 at 200, the purchase goes through and leaves 50. With 150
        // coins the locked sound plays and nothing changes.
        if (MontaroManager.SaveObject.iDogeCoinCount >= SettingData.iSkinPrice[iSkin])
        {
            MontaroManager.SaveObject.iDogeCoinCount -= SettingData.iSkinPrice[iSkin];
            // The unlock is written to the save record here and to SettingData through
            // SetSkinUnlock, so both copies agree before the save below.
            MontaroManager.SaveObject.bUnlockedSkin[iSkin] = true;
            SetSkinUnlock(iSkin);
            // Restyles the buttons so the bought skin loses its lock overlay right away.
            CheckUnLock();

            //--成就--
            if(iSkin == 10)
            {
                // Buying skin 10 or skin 16 also unlocks a Steam achievement, if it is not already
                // set.
                if (!GGManager.GetSteamAchievementStatus("NEW_ACHIEVEMENT_1_7"))
                {
                    GGManager.UnlockSteamAchievement("NEW_ACHIEVEMENT_1_7");
                }
            }
            if (iSkin == 16)
            {
                if (!GGManager.GetSteamAchievementStatus("NEW_ACHIEVEMENT_1_2"))
                {
                    GGManager.UnlockSteamAchievement("NEW_ACHIEVEMENT_1_2");
                }
            }
            //--成就--


            DogeCoinText.text = MontaroManager.SaveObject.iDogeCoinCount.ToString("0");
            // Saves right away, so the coin deduction and the unlock are stored together.
            MontaroManager.DoSaveGame();
        }
        else
        {
            if (AudioSfxSkinLocked != null)
            { AudioSFXControl.PlayAudio(AudioSfxSkinLocked); }
        }
    }

    /// <summary>
    /// Forces a redraw on the next Update, but blocks that redraw until OnEnable clears
    /// BeingDisabled.
    /// </summary>
    public void SetAllButtonNormal()
    {
        CurrentSkin = -1;
        CurrentBotton = btnSkin1;
        BeingDisabled = true;
    }

    /// <summary>
    /// Restyles skins 2–16 from SettingData's unlock flags and prices. Indices 0 and 1 have no
    /// case, so the continue skips them.
    /// </summary>
    private void CheckUnLock()
    {
        Button pB;
        for(int i=0;i<=DefaultSkinCount;i++)
        {
            switch (i)
            {
                case 2:
                    pB = btnSkin2;
                    break;
                case 3:
                    pB = btnSkin3;
                    break;
                case 4:
                    pB = btnSkin4;
                    break;
                case 5:
                    pB = btnSkin5;
                    break;
                case 6:
                    pB = btnSkin6;
                    break;
                case 7:
                    pB = btnSkin7;
                    break;
                case 8:
                    pB = btnSkin8;
                    break;
                case 9:
                    pB = btnSkinOld1;
                    break;
                case 10:
                    pB = btnSkinOld2;
                    break;
                case 11:
                    pB = btnSkinOld3;
                    break;
                case 12:
                    pB = btnSkinOld4;
                    break;
                case 13:
                    pB = btnSkinOld5;
                    break;
                case 14:
                    pB = btnSkinOld6;
                    break;
                case 15:
                    pB = btnSkinOld7;
                    break;
                case 16:
                    pB = btnSkinOld8;
                    break;
                default:
                    continue;
            }
            SetUnLockColor(pB,SettingData.bUnlockedSkin[i]);
            SetSkinPrice(pB, SettingData.iSkinPrice[i]);
        }
    }

    /// <summary>
    /// Relies on the child order of each button. Child 0 is the skin image, tinted white when
    /// unlocked and black when locked. Child 2 is the lock overlay, shown only while the skin is
    /// locked. ClickToJump's Locked flag is set to match.
    /// </summary>
    private void SetUnLockColor(Button pB,bool bIsUnlock)
    {
        if (bIsUnlock)
        {
            //--UnLock--
            pB.GetComponent<ClickToJump>().Locked = false;
            pB.gameObject.transform.GetChild(0).GetComponent<Image>().color = Color.white;
            pB.gameObject.transform.GetChild(2).gameObject.SetActive(false);
        }
        else
        {
            //--Lock--
            pB.GetComponent<ClickToJump>().Locked = true;
            pB.gameObject.transform.GetChild(0).GetComponent<Image>().color = new Color(0, 0, 0);
            pB.gameObject.transform.GetChild(2).gameObject.SetActive(true);
        }
    }

    private void SetSkinPrice(Button pB, int Price)
    {
        // The price text is the first child of the lock overlay at child 2.
        pB.gameObject.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = Price.ToString("0");
    }

    /// <summary>
    /// Runs each time the screen is shown. It clears both flags so the shake and the highlight can
    /// run again, then restyles the locks and resets the buttons.
    /// </summary>
    public void OnEnable()
    {
        Shaked = false;
        BeingDisabled = false;
        CheckUnLock();
        ResetButtons();
    }

    /// <summary>
    /// Reactivates all seventeen buttons and shows only the back button for the current language,
    /// falling back to English.
    /// </summary>
    public void ResetButtons()
    {
        // -1 makes the next Update redraw the highlight for the selected skin.
        CurrentSkin = -1;
        CurrentBotton = btnSkin1;
        btnSkinOrignal.gameObject.SetActive(true);
        btnSkin2.gameObject.SetActive(true);
        btnSkin3.gameObject.SetActive(true);
        btnSkin4.gameObject.SetActive(true);
        btnSkin5.gameObject.SetActive(true);
        btnSkin6.gameObject.SetActive(true);
        btnSkin7.gameObject.SetActive(true);
        btnSkin8.gameObject.SetActive(true);
        btnSkinOld1.gameObject.SetActive(true);
        btnSkinOld2.gameObject.SetActive(true);
        btnSkinOld3.gameObject.SetActive(true);
        btnSkinOld4.gameObject.SetActive(true);
        btnSkinOld5.gameObject.SetActive(true);
        btnSkinOld6.gameObject.SetActive(true);
        btnSkinOld7.gameObject.SetActive(true);
        btnSkinOld8.gameObject.SetActive(true);

        BackEnglish.SetActive(false);
        BackJapanese.SetActive(false);
        BackSimpleChinese.SetActive(false);
        BackTraditional.SetActive(false);

        switch(SettingData.languageSelect)
        {
            case SettingData.LanguageSelect.English:
                BackEnglish.SetActive(true);
                break;
            case SettingData.LanguageSelect.Japanese:
                BackJapanese.SetActive(true);
                break;
            case SettingData.LanguageSelect.SimpleChinese:
                BackSimpleChinese.SetActive(true);
                break;
            case SettingData.LanguageSelect.TraditionalChinese:
                BackTraditional.SetActive(true);
                break;
            default:
                BackEnglish.SetActive(true);
                break;
        }
    }
}
