/*
 * Plays a click reaction on an animator. The first click clears HasAction, picks a random Skin
 * from 1 to 3, and unlocks a Steam achievement if it is still locked. Further clicks are ignored
 * until SetHasAction resets the flag and the skin.
 */
using UnityEngine;

public class TitleDogeHoleControl : MonoBehaviour
{
    private bool Actiion;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnMouseDown()
    {
        if (!Actiion)
        {
            Actiion = true;
            GetComponent<Animator>().SetBool("HasAction", false);
            GetComponent<Animator>().SetInteger("Skin", Random.Range(1,4));
            if (!GGManager.GetSteamAchievementStatus("NEW_ACHIEVEMENT_1_4"))
            {
                GGManager.UnlockSteamAchievement("NEW_ACHIEVEMENT_1_4");
            }
        }
    }

    /// <summary>
    /// Restores Skin 0 and HasAction, and lets clicks react again.
    /// </summary>
    public void SetHasAction()
    {
        Actiion = false;
        GetComponent<Animator>().SetBool("HasAction", true);
        GetComponent<Animator>().SetInteger("Skin", 0);
    }
}
