/*
 * Refreshes a label every frame with the coin reward held in ADManager1.m_iCoinAd.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddCoin : MonoBehaviour
{
    public Text m_pDNAText;
    void Start()
    {

    }

    void Update()
    {
        m_pDNAText.text = string.Format("获得狗币\n{0}",ADManager1.m_iCoinAd);
    }
}
