/*
 * Every frame, writes the current coin count from MontaroManager.SaveObject into the Text on the
 * same GameObject, without the zero padding RefreshScoreUI uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class RefreshCoin : MonoBehaviour
{
    private Text m_pText;

    // Start is called before the first frame update
    void Start()
    {
        m_pText = GetComponent <Text>();
    }

    // Update is called once per frame
    void Update()
    {
        m_pText.text = string.Format("{0}", MontaroManager.SaveObject.iDogeCoinCount);
    }
}
