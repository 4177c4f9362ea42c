/*
 * Reacts to Player-tagged colliders entering its trigger above y 1.33. Each hit raises a counter
 * that is passed to the animator; the third hit unlocks a Steam achievement, and later hits play
 * the explosion clip. The player is knocked away with a random impulse and spin, while its
 * TestOneFingerDrag is released and disabled for 0.5 seconds by a coroutine. Public methods toggle
 * the Jumping animation and switch off every box collider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TitleRecycleCatControl : MonoBehaviour
{
    public AudioClip CatExplosive;
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    private int TriggerCount;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Player"))
        {
            return;
        }
        // Hits below y 1.33 are ignored and are not counted.
        if (collision.transform.position.y < 1.33f)
        {
            return;
        }
        TriggerCount++;
        if (TriggerCount == 3)
        {
            if (!GGManager.GetSteamAchievementStatus("NEW_ACHIEVEMENT_1_5"))
            {
                GGManager.UnlockSteamAchievement("NEW_ACHIEVEMENT_1_5");
            }
        }
        else if(TriggerCount > 3)
        {
            if (CatExplosive != null)
            {
                AudioSFXControl.PlayAudio(CatExplosive);
            }
        }
        GetComponent<Animator>().SetInteger("Count", TriggerCount);
        SetJumping();
        // MouseRelease ends the drag and restores gravity 1.6 before disabling, so the player
        // falls instead of staying weightless.
        collision.GetComponent<TestOneFingerDrag>().MouseRelease();
        collision.GetComponent<TestOneFingerDrag>().enabled = false;
        StartCoroutine(ResumeFingerDrag(collision));
        // Applies a horizontal impulse of 4 to 6 with a random sign, and always 8 upward.
        collision.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(4f, 6f) * (Random.Range(-1f, 1f) < 0 ? 1 : -1), 8f), ForceMode2D.Impulse);
        collision.GetComponent<Rigidbody2D>().AddTorque(1f * (Random.Range(-1f, 1f) < 0 ? 1 : -1), ForceMode2D.Impulse);
        if (GetComponent<AudioSource>() != null)
        {
            AudioSFXControl.PlayAudio(GetComponent<AudioSource>().clip);
        }
    }

    /// <summary>
    /// Re-enables dragging after 0.5 seconds; the coroutine stops if this object is deactivated or
    /// destroyed first.
    /// </summary>
    IEnumerator ResumeFingerDrag(Collider2D collision)
    {
        yield return new WaitForSeconds(0.5f);
        collision.GetComponent<TestOneFingerDrag>().enabled = true;
    }

    public void SetJumping()
    {
        GetComponent<Animator>().SetBool("Jumping", true);
    }

    public void SetNotJumping()
    {
        GetComponent<Animator>().SetBool("Jumping", false);
    }

    public void SetHasExplosive()
    {
        // Disables every BoxCollider2D on this object, so no further hits register.
        BoxCollider2D[] boxCollider2Ds = GetComponents<BoxCollider2D>();
        for (int i = 0; i < boxCollider2Ds.Length; i++)
        {
            boxCollider2Ds[i].enabled = false;
        }
    }
}
