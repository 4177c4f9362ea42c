/*
 * On Start, takes the first child as the displayed item and runs GetPantsu at once. Each instance
 * therefore picks its sprite, sets the animator flag, plays its AudioSource clip and adds one to
 * the pickup count in the shared save, which is written on the next save.
 */
using UnityEngine;

public class PantsuControl : MonoBehaviour
{
    public Sprite[] PantsuType;

    private GameObject Pantsu;

    private void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        Pantsu = transform.GetChild(0).gameObject;

        GetPantsu();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Picks a random sprite, plays the pickup animation and sound, and counts the pickup.
    /// </summary>
    public void GetPantsu()
    {
        // Random.Range with ints excludes the upper bound, so any index is valid; the array needs
        // at least one sprite.
        Pantsu.GetComponent<SpriteRenderer>().sprite = PantsuType[Random.Range(0, PantsuType.Length)];

        GetComponent<Animator>().SetBool("GetPantsu", true);

        if (GetComponent<AudioSource>() != null)
        {
            AudioSFXControl.PlayAudio(GetComponent<AudioSource>().clip);
        }

        MontaroManager.SaveObject.iPantsuCount += 1;
    }
}
