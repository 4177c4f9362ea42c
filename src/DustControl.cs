using UnityEngine;

/**
 * 控制粒子爆破效果，必须挂在预制体自身上
 * @param 粒子系统 ps
*/
public class DustControl : MonoBehaviour {
    public ParticleSystem particleSystem;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    //使用打开方式播放Dust
    public void PlayDustBurst()
    {
        //ps mode
        if(particleSystem != null)
        {
            // A particle system takes priority. The Animation is used only when none is assigned,
            // and having neither just logs an error.
            particleSystem.Play();
            return;
        }

        Animation animation = GetComponent<Animation>();
        //animation mode
        if (animation != null)
        {
            animation.Play();
            return;
        }

        Debug.LogError("No particle or animation!");
    }
}
