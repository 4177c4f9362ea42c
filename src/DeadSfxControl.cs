using UnityEngine;

/**
 * 当玩家进入此碰撞器范围播放Audio
 * @param 无
*/
public class DeadSfxControl : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only player contacts play the attached clip, if any, and call MontaroManager.ToShake.
        // Without an AudioSource it still shakes.
        if (collision.tag != "Player")
        {
            return;
        }

        //Play Audio on AudioSFXControl If assigned.
        if (GetComponent<AudioSource>() != null)
        {
            AudioSFXControl.PlayAudio(GetComponent<AudioSource>().clip);
        }

        MontaroManager.ToShake();
    }

    
}
