/*
 * Each frame until it fires, checks whether the creator recorded in CreatedByAnchorControl has
 * been hit by the player, then sets the Animator's Burst flag once. The object must carry
 * CreatedByAnchorControl, and the creator must carry ColliderTriggerForceCartTest.
 */
using UnityEngine;
/**
 * 给粒子赋予爆炸动画
*/
public class DustBurstControl : MonoBehaviour {

    private bool hasBurst;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
        if(hasBurst || GetComponent<CreatedByAnchorControl>().createdByGameObject == null)
        {
            return;
        }

        if(GetComponent<CreatedByAnchorControl>().createdByGameObject.GetComponent<ColliderTriggerForceCartTest>().HasHitByPlayer)
        {
            GetComponent<Animator>().SetBool("Burst", true);
            hasBurst = true;
        }
	}
    private void OnTriggerEnter2D(Collider2D collision)
    {
        
        
    }

}
