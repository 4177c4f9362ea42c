/*
 * While Maneiteiru is true, this moves the parent of each overlapping "Coin" a ManekiSpeed share
 * of the remaining distance toward itself and sets Manekareta; while it is false, it clears the
 * flag, which resets a coin that had been pulled.
 */
using UnityEngine;

public class CoinManeki : MonoBehaviour
{
    public bool Maneiteiru = false;
    public float ManekiSpeed = 0.2f; 
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Coin"))
        {
            if (Maneiteiru)
            {
                collision.GetComponent<CoinControl>().Manekareta = true;
                collision.transform.parent.position = Vector3.Lerp(collision.transform.parent.position,
                                transform.position, ManekiSpeed);
            }
            else 
            {
                collision.GetComponent<CoinControl>().Manekareta = false;
            }
        }
    }
}
