/*
 * Makes this object the EventSystem's selected object each time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class GetFocusOnEnable : MonoBehaviour
{
    protected virtual void OnEnable()
    {
        EventSystem.current.SetSelectedGameObject(gameObject);
    }
}
