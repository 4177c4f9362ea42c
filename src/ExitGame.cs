using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
/**
 * 调用Unity退出接口
 * @param 为Unity Button添加Onclick事件
*/
public class ExitGame : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void DoExitGame()
    {
        Debug.Log("Exit Game.");
        // Application.Quit has no effect in the Editor, so there only the log appears.
        Application.Quit();
    }
}
