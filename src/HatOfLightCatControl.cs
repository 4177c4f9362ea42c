/*
 * When SettingData.bLightCatEnable is off, destroys itself in Start. Otherwise, on the first
 * Update where a CreatedByAnchorControl is present, it parents itself to the recorded creator and
 * disables its MovingObject, so from then on it follows the creator.
 */
using UnityEngine;

public class HatOfLightCatControl : MonoBehaviour {
    private bool GetCat=false;
	// Use this for initialization
	void Start () {
        if(!SettingData.bLightCatEnable)
        {
            Destroy(gameObject);
        }
    }
	
	// Update is called once per frame
	void Update () {
        if(! GetCat && GetComponent<CreatedByAnchorControl>() != null)
        {
            GetCat = true;
            transform.parent = GetComponent<CreatedByAnchorControl>().createdByGameObject.transform;
            GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().enabled = false;
        }
		
	}
}
