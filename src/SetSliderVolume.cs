/*
 * Handles the option sliders for music and sound-effect volume. Each change is truncated to an
 * int, stored in SettingData, shown in its label and applied to the audio right away. OnEnable
 * sets both sliders from SettingData, so reopening the panel shows the stored values.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetSliderVolume : MonoBehaviour
{
    public GameObject AudioManager;
    public Text textMusicVolume;
    public Text textSFXVolume;
    public Slider sliderMusicVolume;
    public Slider slidesSFXVolume;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ChnageMusicVolume(float value)
    {
        // The cast truncates, so a slider value of 4.9 becomes 4.
        SettingData.iMusicVolume = (int)value;
        textMusicVolume.text = SettingData.iMusicVolume.ToString("0");
        AudioManager.GetComponent<AudioBGMControl>().MusicVolume = SettingData.iMusicVolume;
    }
    public void ChnageSFXVolume(float value)
    {
        SettingData.iSFXVolume = (int)value;
        textSFXVolume.text = SettingData.iSFXVolume.ToString("0");
        AudioSFXControl.SFXVolume = SettingData.iSFXVolume;
    }

    void OnEnable()
    {
        sliderMusicVolume.value = SettingData.iMusicVolume;
        slidesSFXVolume.value = SettingData.iSFXVolume;
    }
}
