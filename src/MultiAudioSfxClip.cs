/*
 * Holds an inspector-assigned array of audio clips; its lifecycle methods do nothing.
 */
using UnityEngine;

public class MultiAudioSfxClip : MonoBehaviour
{
    public AudioClip[] audioClips;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
