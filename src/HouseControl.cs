using UnityEngine;

/**
 * 需挂载到房子上用于统计数量
 * 测试通过
*/
public class HouseControl : MonoBehaviour {
    public bool HasManHole;
    public bool HasSyougai;
    // Use this for initialization
    private void Awake()
    {

    }
    // Update is called once per frame
    void Update () {
		
	}
    private void OnBecameVisible()
    {
        // Counted on every visibility, including re-entries.
        MontaroManager.HouseCount++;
    }
    private void OnBecameInvisible()
    {
        // Both flags reset whenever the house leaves view.
        HasManHole = false;
        HasSyougai = false;
    }
}
