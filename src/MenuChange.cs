/*
 * Switches between menu canvases with animated fades: FadeOutTheMenu plays MenuFadeOut on this
 * object and SetDisableTheMenu hides it, while each FadeIn method activates its canvas and then
 * plays MenuFadeIn.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuChange : MonoBehaviour
{
    public GameObject MainMenuCanvas;
    public GameObject CostumeCanvas;
    public GameObject OptionsCanvas;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void FadeOutTheMenu()
    {
        GetComponent<Animation>().Play("MenuFadeOut");
    }
    public void SetDisableTheMenu()
    {
        this.gameObject.SetActive(false);
    }

    public void FadeInMainMenu()
    {
        // The main menu pads the coin count to six digits, e.g. 42 shows as 000042.
        MainMenuCanvas.GetComponent<LanguageChangePlane>().DogeCoinText.text = MontaroManager.SaveObject.iDogeCoinCount.ToString("000000");

        MainMenuCanvas.SetActive(true);
        MainMenuCanvas.GetComponent<Animation>().Play("MenuFadeIn");
    }

    public void FadeInCostumeCanvas()
    {
        // The "0" format shows the plain count, e.g. 42 stays 42.
        CostumeCanvas.GetComponent<SetSkinSelect>().DogeCoinText.text = MontaroManager.SaveObject.iDogeCoinCount.ToString("0");
        CostumeCanvas.SetActive(true);
        CostumeCanvas.GetComponent<Animation>().Play("MenuFadeIn");
    }
    public void FadeInOptionsCanvas()
    {
        OptionsCanvas.SetActive(true);
        OptionsCanvas.GetComponent<Animation>().Play("MenuFadeIn");
    }
}
