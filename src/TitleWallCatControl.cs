using UnityEngine;

public class TitleWallCatControl : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void Laydown()
    {
        GetComponent<Animator>().SetBool("LayDown", true);
    }

    /// <summary>
    /// Dragging is enabled here, so the cat can be thrown only after this call.
    /// </summary>
    public void SetCanBeThrow()
    {
        GetComponent<TestOneFingerDrag>().enabled = true;
    }
}
