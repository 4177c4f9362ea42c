using UnityEngine;

/**
 * 用来储存某些创建物的创建者
 * @param GameObject createdByGameObject 创建者
*/
public class CreatedByAnchorControl : MonoBehaviour {
    /// <summary>
    /// The spawner of this object. DustBurstControl waits while it is null.
    /// </summary>
    public GameObject createdByGameObject;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
