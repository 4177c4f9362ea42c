/*
 * Supplies anchor points for the score texts next to three images. Each property returns the
 * image's local x plus half its width plus 81, at the same local y, in the image's parent space.
 * For example, an image at x 100 that is 60 wide gives x 211.
 */
using UnityEngine;
using UnityEngine.UI;

public class PositionDistanceAndCoinImage : MonoBehaviour
{
    
    public Image BestDistanceImage;
    public Image LastDistanceImage;
    public Image DogeCoinImage;

    public Vector2 postionBestDistanceText
    {
        get
        {
            return new Vector2(BestDistanceImage.transform.localPosition.x + BestDistanceImage.rectTransform.sizeDelta.x / 2 + 81f, BestDistanceImage.transform.localPosition.y);
        }
    }
    public Vector2 postionLastDistanceText
    {
        get
        {
            return new Vector2(LastDistanceImage.transform.localPosition.x + LastDistanceImage.rectTransform.sizeDelta.x / 2 + 81f, LastDistanceImage.transform.localPosition.y);
        }
    }
    public Vector2 postionDogeCoinText
    {
        get
        {
            return new Vector2(DogeCoinImage.transform.localPosition.x + DogeCoinImage.rectTransform.sizeDelta.x / 2 + 81f, DogeCoinImage.transform.localPosition.y);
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
