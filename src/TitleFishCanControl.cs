/*
 * On click, activates the big fish can with gravity 1.6 so it falls, tells the wall cat to lay
 * down, and unlocks a Steam achievement if still locked. It then destroys itself, so all of this
 * happens once.
 */
using UnityEngine;

public class TitleFishCanControl : MonoBehaviour
{
    public GameObject FishCanBig;
    public GameObject TitleWallCat;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    private void OnMouseDown()
    {
        FishCanBig.SetActive(true);
        FishCanBig.GetComponent<Rigidbody2D>().gravityScale = 1.6f;
        TitleWallCat.GetComponent<TitleWallCatControl>().Laydown();
        if (!GGManager.GetSteamAchievementStatus("NEW_ACHIEVEMENT_1_3"))
        {
            GGManager.UnlockSteamAchievement("NEW_ACHIEVEMENT_1_3");
        }
        Destroy(gameObject);
    }
}
