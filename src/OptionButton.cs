/*
 * Plays the inspector-assigned select or confirm clip through AudioSFXControl; each method does
 * nothing while its clip is unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionButton : MonoBehaviour
{
    public AudioClip SelectSfx;
    public AudioClip ConfirmSfx;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayOptionSelectAudioSfx()
    {
        if(SelectSfx != null)
        {
            AudioSFXControl.PlayAudio(SelectSfx);
        }
    }

    public void PlayOptionConfirmAudioSfx()
    {
        if (ConfirmSfx != null)
        {
            AudioSFXControl.PlayAudio(ConfirmSfx);
        }
    }
}
