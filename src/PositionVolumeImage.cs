/*
 * Like the score-image anchors, each property returns a slider position 81 units beyond half the
 * width of the music or sound-effect image, in the image's parent space, at the same height.
 */
using UnityEngine;
using UnityEngine.UI;

public class PositionVolumeImage : MonoBehaviour
{
    public Image ImageMusecVolume;
    public Image ImageSFXVolume;

    public Vector2 postionSliderMusicVolume
    {
        get
        {
            return new Vector2(ImageMusecVolume.transform.localPosition.x + ImageMusecVolume.rectTransform.sizeDelta.x / 2 + 81f, ImageMusecVolume.transform.localPosition.y);
        }
    }

    public Vector2 postionSliderFXVolume
    {
        get
        {
            return new Vector2(ImageSFXVolume.transform.localPosition.x + ImageSFXVolume.rectTransform.sizeDelta.x / 2 + 81f, ImageSFXVolume.transform.localPosition.y);
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
