/*
 * Watches a station object as its x position drops and reports its state to the shared
 * SpawnerManager. Visibility callbacks set StationShown, and while visible at x 3.8 or less it
 * sets StationArivvedCenter. The first time it reaches x 8 or less, it pushes every Banana-tagged
 * object within 4 horizontal units of it 8 units to the right.
 */
using System.Collections.Generic;
using UnityEngine;

public class StationControl : MonoBehaviour
{
    private SpawnerManager spawnerManager;
    private List<GameObject> Bananas;
    private bool Visiable;

    private void Awake()
    {
        spawnerManager = FindObjectOfType<SpawnerManager>();
    }

    // Use this for initialization
    void Start ()
    {

	}

    private void Update()
    {
        #region 车间
        if (Visiable)
        {
            // The flag is set only while visible, and OnBecameInvisible clears it again.
            if (transform.position.x <= 3.8f)
            {
                if (!spawnerManager.StationArivvedCenter)
                {
                    spawnerManager.StationArivvedCenter = true;
                }
            }
        }
        #endregion

        #region 处理香蕉螺旋桨
        // The list doubles as a done flag: once it exists, this block never runs again.
        if (Bananas == null && transform.position.x <= 8)
        {
            Bananas = new List<GameObject>();
            Bananas.AddRange(GameObject.FindGameObjectsWithTag("Banana"));
            foreach (GameObject banana in Bananas)
            {
                // Example: station at x 7 and banana at x 9.5 gives a distance of 2.5, which is
                // under 4, so the banana moves to x 17.5.
                if (Mathf.Abs(banana.transform.position.x - transform.position.x) < 4)
                {
                    banana.transform.position += Vector3.right * 8;
                }
            }
        }
        #endregion
    }

    private void OnBecameVisible()
    {
        spawnerManager.StationShown = true;
        Visiable = true;
    }
    private void OnBecameInvisible()
    {
        Visiable = false;
        spawnerManager.StationShown = false;
        // Clearing arrival here lets the next visible pass report the center again.
        spawnerManager.StationArivvedCenter = false;
    }
}
