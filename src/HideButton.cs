using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class HideButton : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void FadeOutAndHide()
    {
        // Plays the default clip of the Animation component.
        GetComponent<Animation>().Play();
    }
}
