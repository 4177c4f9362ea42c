/*
 * Acts as a one-shot trigger: Player contact destroys this object and, if the player has a Jumper
 * and rush is not active, starts rush through the MontaroManager found in Start.
 */
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;

public class ColliderTriggerDestoryTest : MonoBehaviour
{
    public float GoAheadLength = 0.2f;

    private MontaroManager montaroManager;
    // Start is called before the first frame update
    void Start()
    {
        montaroManager = FindObjectOfType<MontaroManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Destroy takes effect at the end of the frame, so the rush check below still runs.
            Destroy(gameObject);

            if ((other.gameObject.gameObject.GetComponent<MoreMountains.InfiniteRunnerEngine.Jumper>() != null) &&
                (!MontaroManager.OnRush) )
            {
                montaroManager.GoRush();             
            }

        }
    }
}
