/*
 * A mouse hover or a Player-tagged trigger entry knocks this object down. The hit turns on
 * gravity, applies a random impulse and a ±12 torque, and sets a random Skin value of 1–3. It also
 * spawns a half-scale, stationary HitEffect that destroys itself after 2 s, and plays one of the
 * first three HitAudioClips.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
/**
 * 可以通过鼠标击中事件并且会使游戏物体被普通碰撞一样掉落，主要用于收集物掉落的案例
 * 测试通过
 * @param AudioClip[] HitAudioClips 击中时随机播放的音效
 * @param GameObject HitEffect 击中时生成的特效预制体
*/
public class HitDownByMouse : MonoBehaviour {
    public AudioClip[] HitAudioClips;
    public GameObject HitEffect;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnMouseEnter()
    {
        GetComponent<Rigidbody2D>().gravityScale = 1.6f;
        // The random x in ±6 and upward y in 3.5–5.5 scatter the object sideways while always
        // lifting it.
        GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-6f, 6f), Random.Range(3.5f, 5.5f)), ForceMode2D.Impulse);
        GetComponent<Rigidbody2D>().AddTorque(12 * (Random.Range(-1f, 1f) < 0 ? -1 : 1), ForceMode2D.Impulse);
        GetComponent<Animator>().SetInteger("Skin", Random.Range(1, 4));
        // Speed is set on the HitEffect prefab itself before Instantiate, so the copy inherits a
        // speed of 0.
        HitEffect.GetComponent<MoreMountains.InfiniteRunnerEngine.MovingObject>().Speed = 0f;
        GameObject go = Instantiate(HitEffect);
        var timer= go.AddComponent<MoreMountains.Tools.TimedAutoDestroy>();
        timer.TimeBeforeDestruction = 2f;
        go.transform.localScale = new Vector3(0.5f, 0.5f);
        go.transform.position = transform.position;
        // The integer Random.Range(0, 3) gives indices 0–2, so HitAudioClips needs at least three
        // entries.
        AudioSFXControl.PlayAudio(HitAudioClips[Random.Range(0, 3)]);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Player"))
        {
            OnMouseEnter();
        }
        
    }
    

}
