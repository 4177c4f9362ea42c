/*
 * Moves settings between the save record and the live SettingData copy, and pushes the volumes
 * into the audio components. Awake loads the save and copies language, volumes, skin, mask flag,
 * skin unlocks and the light-cat flag into SettingData. CallDoSaveGame copies them back the other
 * way and writes the save. Awake reads MontaroManager.SaveObject right after DoLoadGame, so the
 * load has to fill it before the copying starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveOptions : MonoBehaviour
{
    public GameObject AudioManager;
    public Text DebugText;

    void Awake()
    {
        MontaroManager.DoLoadGame();
        SettingData.bHasFirstTimeSetLanguage = MontaroManager.SaveObject.bHasFirstTimeSetLanguage;
        // The first-run language pick only happens when no language has been stored yet, Steam is
        // initialised and debugging is off. If it is the first run but Steam is not ready, neither
        // branch runs: languageSelect keeps its current value and the flag stays false, so the
        // next launch tries again.
        if(!SettingData.bHasFirstTimeSetLanguage && !SteamManager.IsDebugging && SteamManager.Initialized)
        {
            string sLanguage = "schinese";
            if (DebugText != null) { DebugText.text = sLanguage; }
            // As written, the string selects SimpleChinese; any string not listed here falls back
            // to the saved language.
            switch (sLanguage)
            {
                case "english":
                    SettingData.languageSelect = SettingData.LanguageSelect.English;
                    break;
                case "japanese":
                    SettingData.languageSelect = SettingData.LanguageSelect.Japanese;
                    break;
                case "schinese":
                    SettingData.languageSelect = SettingData.LanguageSelect.SimpleChinese;
                    break;
                case "tchinese":
                    SettingData.languageSelect = SettingData.LanguageSelect.TraditionalChinese;
                    break;
                default:
                    SettingData.languageSelect = MontaroManager.SaveObject.languageSelect;
                    break;
            }
            SettingData.bHasFirstTimeSetLanguage = true;
        }
        else if (SettingData.bHasFirstTimeSetLanguage)
        {
            SettingData.languageSelect = MontaroManager.SaveObject.languageSelect;
        }
        
        SettingData.iMusicVolume = MontaroManager.SaveObject.iMusicVolume;
        SettingData.iSFXVolume = MontaroManager.SaveObject.iSFXVolume;
        // The skin comes from MontaroManager.Skin, not from the save record's iSkinSelect field.
        SettingData.iSkinSelect = MontaroManager.Skin;
        SettingData.bMaskOn = MontaroManager.SaveObject.bMaskOn;
        // The copy uses SettingData's array length, so the save record's array must hold at least
        // 17 entries.
        for (int i = 0; i < SettingData.bUnlockedSkin.Length; i ++) {
            SettingData.bUnlockedSkin[i] = MontaroManager.SaveObject.bUnlockedSkin[i];
        }
        SettingData.bLightCatEnable = MontaroManager.SaveObject.bLightCatEnable;
        // OriginalMusicVolume and MusicVolume both start at the stored level.
        AudioManager.GetComponent<AudioBGMControl>().OriginalMusicVolume = SettingData.iMusicVolume;
        AudioManager.GetComponent<AudioBGMControl>().MusicVolume = SettingData.iMusicVolume;
        AudioSFXControl.SFXVolume = SettingData.iSFXVolume;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CallDoSaveGame()
    {
        MontaroManager.SaveObject.bHasFirstTimeSetLanguage = SettingData.bHasFirstTimeSetLanguage;
        MontaroManager.SaveObject.iMusicVolume = SettingData.iMusicVolume;
        MontaroManager.SaveObject.iSFXVolume = SettingData.iSFXVolume;
        MontaroManager.SaveObject.languageSelect = SettingData.languageSelect;
        MontaroManager.Skin = SettingData.iSkinSelect;
        MontaroManager.SaveObject.bMaskOn = SettingData.bMaskOn;
        for (int i = 0; i < SettingData.bUnlockedSkin.Length; i++) {
            MontaroManager.SaveObject.bUnlockedSkin[i] = SettingData.bUnlockedSkin[i];
        }
        MontaroManager.SaveObject.bLightCatEnable = SettingData.bLightCatEnable;
        // All fields are copied into the save record first, so DoSaveGame writes the current
        // settings.
        MontaroManager.DoSaveGame();
    }

}
