/*
 * Handles one collectible coin whose parent object is reset and deactivated, never destroyed.
 * Touching the Player plays a sound, adds PointsAdd through MontaroManager, raises the saved coin
 * count and spawns particle and animation effects at the coin. The coin then shrinks and fades for
 * CoinDestoryTime seconds before ResetAndDisable moves the parent back to the position cached in
 * Awake and turns it off. Other scripts such as CoinManeki set Manekareta; clearing it after it
 * was true, or losing the Player while it is true, also resets the coin.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;
using UnityEngine.UI;
public class CoinControl : MonoBehaviour
{
    public float CoinDestoryTime = 0.2f;
    public float PointsAdd = 10;
    public GameObject CoinEffectParticle;
    public GameObject CoinEffectAnimation;

    private bool Manekareteita = false;
    public bool Manekareta 
    {
        get { return Manekareteita;
        }
        set 
        {
            // A true-to-false change does more than store false: it resets and hides the coin, and
            // that reset sets the backing field to false.
            if (Manekareteita && (value == false))
            {
                ResetAndDisable();
            }
            else
            {
                Manekareteita = value;
            }

        }
    }
    private Vector3 OrignalLocalPosition;
    private bool HitMontaro;
    public float NarrowSpeed = 1;
    public float FadeOutSpeed = 1;

    private Color Transparent = new Color(0, 0, 0,0);

    void Awake()
    {
        OrignalLocalPosition = transform.parent.localPosition;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(HitMontaro)
        {
            // Scale shrinks by a fraction of itself each frame (with NarrowSpeed 1 at 60 fps,
            // about 1/60 per frame), so it approaches zero without going negative.
            transform.localScale -= transform.localScale * Time.deltaTime * NarrowSpeed;
            // Alpha is multiplied by 1 - FadeOutSpeed every frame, regardless of frame time, so
            // with the default of 1 it reaches 0 on the first frame.
            GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, GetComponent<SpriteRenderer>().color.a * (1 - FadeOutSpeed));
        }

        if (Manekareteita && !GameObject.FindGameObjectWithTag("Player"))
        {
            ResetAndDisable();
        }
    }

    // Montaro Greedy Coins~! :3
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            AudioSFXControl.PlayAudio(GetComponent<AudioSource>().clip);

            MontaroManager.MMgameManager.AddPoints(PointsAdd);
            HitMontaro = true;

            MontaroManager.SaveObject.iDogeCoinCount++;

            //粒子
            Transform TempCoinEffectParticle = Instantiate(CoinEffectParticle).transform;

            Vector3 EffectPosition = transform.position;

            Instantiate(CoinEffectAnimation).transform.position = EffectPosition;

            TempCoinEffectParticle.position = EffectPosition;

            DestoryCoin();
        }
    }

    private void DestoryCoin()
    {
        // The delayed reset runs only on an active, enabled component after a Player hit;
        // otherwise the coin resets at once.
        if (isActiveAndEnabled && HitMontaro)
        {
            StartCoroutine(DelayToDestory());
        }
        else
        {
            ResetAndDisable();
        }
        
    }

    // Montaro Slow Coin~/=3
    IEnumerator DelayToDestory()
    {
        yield return new WaitForSeconds(CoinDestoryTime);

        ResetAndDisable();
    }

    private void ResetAndDisable()
    {
        transform.parent.localPosition = OrignalLocalPosition;
        Manekareteita = false;
        HitMontaro = false;
        transform.parent.gameObject.SetActive(false);
    }

    private void OnBecameVisible()
    {
        // Both animators are switched off in OnEnable and run again only once the renderer becomes
        // visible.
        GetComponent<Animator>().enabled = true;
        transform.parent.GetComponent<Animator>().enabled = true;
    }

    private void OnEnable()
    {
        GetComponent<SpriteRenderer>().color = Color.white;
        GetComponent<Animator>().enabled = false;
        transform.parent.GetComponent<Animator>().enabled = false;
    }
}
