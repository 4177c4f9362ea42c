using UnityEngine;

/**
 * 在游戏中跨Scene不被销毁
 */
public class DontDestory : MonoBehaviour {
    private void Start()
    {
        // Keeps this object alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
