/*
 * Switches the menu between four language panels and moves shared text and slider widgets to
 * positions stored on the active panel. The next and previous methods step
 * SettingData.languageSelect through the enum with wrap-around. ChangePlaneEnable then shows one
 * panel and reads positions from it, and OnEnable reruns it so the panel matches the stored
 * language whenever the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageChangePlane : MonoBehaviour
{

    public GameObject PlaneEnglish;
    public GameObject PlaneJapanese;
    public GameObject PlaneSimpleChinese;
    public GameObject PlaneTraditionalChinese;

    public Text BestDistanceText;
    public Text LastDistanceText;
    public Text DogeCoinText;
    public Slider SliderMusicVolume;
    public Slider SliderSFXVolume;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ToSelectNextLanguage()
    {
        // Wraps from TraditionalChinese to English; adding 1 reaches the next language only while
        // the enum values from English to TraditionalChinese run consecutively.
        if (SettingData.languageSelect == SettingData.LanguageSelect.TraditionalChinese)
            SettingData.languageSelect = SettingData.LanguageSelect.English;
        else
            SettingData.languageSelect += 1;
        ChangePlaneEnable();
    }

    public void ToSelectLastLanguage()
    {
        // From English it wraps to TraditionalChinese; otherwise it steps back one enum value.
        if (SettingData.languageSelect == SettingData.LanguageSelect.English)
            SettingData.languageSelect = SettingData.LanguageSelect.TraditionalChinese;
        else
            SettingData.languageSelect -= 1;
        ChangePlaneEnable();
    }

    public void ChangePlaneEnable()
    {
        // Each case activates its panel before reading positions from it; a value outside the four
        // cases leaves every panel as it is.
        switch (SettingData.languageSelect)
        {
            case SettingData.LanguageSelect.English:
                PlaneEnglish.SetActive(true);
                SetGUIPosition(PlaneEnglish);
                PlaneJapanese.SetActive(false);
                PlaneSimpleChinese.SetActive(false);
                PlaneTraditionalChinese.SetActive(false);
                break;
            case SettingData.LanguageSelect.Japanese:
                PlaneEnglish.SetActive(false);
                PlaneJapanese.SetActive(true);
                SetGUIPosition(PlaneJapanese);
                PlaneSimpleChinese.SetActive(false);
                PlaneTraditionalChinese.SetActive(false);
                break;
            case SettingData.LanguageSelect.SimpleChinese:
                PlaneEnglish.SetActive(false);
                PlaneJapanese.SetActive(false);
                PlaneSimpleChinese.SetActive(true);
                SetGUIPosition(PlaneSimpleChinese);
                PlaneTraditionalChinese.SetActive(false);
                break;
            case SettingData.LanguageSelect.TraditionalChinese:
                PlaneEnglish.SetActive(false);
                PlaneJapanese.SetActive(false);
                PlaneSimpleChinese.SetActive(false);
                PlaneTraditionalChinese.SetActive(true);
                SetGUIPosition(PlaneTraditionalChinese);
                break;
            default:
                break;
        }
    }

    private void SetGUIPosition(GameObject enabledPlane)
    {
        SetTextPosition(enabledPlane);
        SetSliderPosition(enabledPlane);
    }

    private void SetTextPosition(GameObject enabledPlane)
    {
        // Skipped unless all three texts are assigned; when they are, the active panel must carry
        // PositionDistanceAndCoinImage.
        if(BestDistanceText != null && LastDistanceText != null && DogeCoinText != null)
        {
            BestDistanceText.transform.localPosition = enabledPlane.GetComponent<PositionDistanceAndCoinImage>().postionBestDistanceText;//在Canvas底下的本地座標
            LastDistanceText.transform.localPosition = enabledPlane.GetComponent<PositionDistanceAndCoinImage>().postionLastDistanceText;
            DogeCoinText.transform.localPosition = enabledPlane.GetComponent<PositionDistanceAndCoinImage>().postionDogeCoinText;
        }
    }

    private void SetSliderPosition(GameObject enabledPlane)
    {
        // Skipped unless both sliders are assigned; when they are, the active panel must carry
        // PositionVolumeImage.
        if(SliderMusicVolume != null && SliderSFXVolume != null)
        {
            SliderMusicVolume.transform.localPosition = enabledPlane.GetComponent<PositionVolumeImage>().postionSliderMusicVolume;
            SliderSFXVolume.transform.localPosition = enabledPlane.GetComponent<PositionVolumeImage>().postionSliderFXVolume;
        }
    }
    private void OnEnable()
    {
        // Keeps the shown panel and widget positions in step with the stored language each time
        // the menu is enabled.
        ChangePlaneEnable();
    }
}
