/*
 * Holds the game's settings in two forms. SettingData is the static, in-memory copy that the menus
 * read and change, and SaveGameObject is the serializable record that is written to and read from
 * the save. Skin unlock state lives in 17-entry arrays indexed by skin number, and the prices are
 * kept in a matching array.
 */
using UnityEngine;

public static class SettingData
{
    public enum LanguageSelect
    {
        English,
        Japanese,
        SimpleChinese,
        TraditionalChinese
    }

    public static bool bHasFirstTimeSetLanguage = false;
    public static LanguageSelect languageSelect;
    public static int iMusicVolume;
    public static int iSFXVolume;
    public static int iSkinSelect = 0;
    public static bool bMaskOn = false;
    public static bool bLightCatEnable = false;


    // Use to Set
    public static void SetLanguageSelect(LanguageSelect iValue)
    {
        languageSelect = iValue;
    }
    public static void SetMusicVolume(int iValue)
    {
        iMusicVolume = iValue;
    }
    public static void SetSFXVolume(int iValue)
    {
        iSFXVolume = iValue;
    }

    /// <summary>
    /// Indexed by skin number 0–16; the first two skins start unlocked.
    /// </summary>
    public static bool[] bUnlockedSkin = new bool[17]
    {
        true,true,false,false,false,false,false,false,false,
        false,false,false,false,false,false,false,false,
    };

    /// <summary>
    /// Coin cost for each skin, using the same indexing as bUnlockedSkin; skin 5 costs 200 and skin
    /// 13 costs 400.
    /// </summary>
    public static int[] iSkinPrice = new int[17]
    {
        0 ,0,100,100,100,200,200,200,200,300,300,300,300,400,400,400,400
    };


    /// <summary>
    /// There is no bounds check, so an index outside 0–16 throws IndexOutOfRangeException.
    /// </summary>
    public static bool IsSkinUnlock(int skinIndex)
    {
        return bUnlockedSkin[skinIndex];
    }

    public static void SetSkinUnlock(int skinIndex)
    {
        bUnlockedSkin[skinIndex] = true;
    }

}

[System.Serializable]
public class SaveGameObject
{
    public SettingData.LanguageSelect languageSelect = SettingData.LanguageSelect.English;
    public int iMusicVolume = 5;
    public int iSFXVolume = 5;
    public int iSkinSelect = 0;
    public int iClickJumpCount = 0;
    public bool bMaskOn = false;
    public bool bLightCatEnable = false;
    private float fDistance = 0;
    public float fBestDistance = 0;
    public int iDogeCoinCount = 0;
    public int iPantsuCount = 0;
    public bool bHasFirstTimeSetLanguage = false;

    public bool[] bUnlockedSkin = new bool[17]
    {
        true,true,false,false,false,false,false,false,false,
        false,false,false,false,false,false,false,false,
    };

    /// <summary>
    /// Setting Distance also raises fBestDistance when the new value beats it: setting 120 and then
    /// 80 leaves the best at 120.
    /// </summary>
    public float Distance
    {
        get
        {
            return fDistance;
        }
        set
        {
            fDistance = value;
            if (value > fBestDistance)
            {
                fBestDistance = value;
            }
        }
    }

}
