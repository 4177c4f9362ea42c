using UnityEngine;

public class MaskOpen : MonoBehaviour
{
    public GameObject MaskObj;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the mask in line with the shared setting every frame.
        MaskObj.SetActive(SettingData.bMaskOn);
    }

    void OnMouseDown()
    {
        // Toggles from the current visible state and stores it.
        SettingData.bMaskOn = !MaskObj.activeInHierarchy;
        MaskObj.SetActive(SettingData.bMaskOn);
    }
}
