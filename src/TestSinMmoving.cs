/*
 * Bobs the object vertically by translating it each frame along a sine of time. Each object gets a
 * random integer phase offset so copies do not move in step. Movement stops while the GameManager
 * is paused.
 */
using UnityEngine;

public class TestSinMmoving : MonoBehaviour
{
    public float Frequency = 2;
    public float Range = 10;
    private MoreMountains.InfiniteRunnerEngine.GameManager gameManager;

    private void Awake()
    {
        gameManager = FindObjectOfType<MoreMountains.InfiniteRunnerEngine.GameManager>();
    }
    private float OffsetTime;
    private void Start()
    {
        OffsetTime = Random.Range(-180, 180);
    }

    // Update is called once per frame
    void Update()
    {
        if (Frequency == 0 || Range == 0)
        {
            return;
        }
        if (gameManager.Status == MoreMountains.InfiniteRunnerEngine.GameManager.GameStatus.Paused)
        {
            return;
        }
        // The step is sin(...) times Frequency times Range divided by 1000, so Frequency 2 and
        // Range 10 give a peak step of 0.02 units.
        transform.Translate(new Vector3(0, Mathf.Sin((Time.time+OffsetTime) * Frequency)/(1000/Frequency/Range), 0));
    }
}
