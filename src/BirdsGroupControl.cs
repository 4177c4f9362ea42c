/*
 * While HasVisible is false, waits until only its own group's trigger flag is on, then spawns
 * SingleBirdObj at its position and destroys itself; with both flags on nothing happens.
 */
using UnityEngine;

public class BirdsGroupControl : MonoBehaviour
{
    public bool isBird1 = true;

    public bool HasVisible;

    public GameObject SingleBirdObj;

    private void Awake()
    {
    }

    void Start()
    {

    }

    void Update()
    {

        if (!HasVisible)
        {
            if (MontaroManager.TriggerBird1Group == isBird1 && MontaroManager.TriggerBird2Group == !isBird1)
            {
                if (SingleBirdObj != null)
                {
                    GameObject BirdObj = Instantiate(SingleBirdObj);
                    BirdObj.transform.position = this.transform.position;
                }
                Destroy(this.gameObject);
            }
        }
    }


}
