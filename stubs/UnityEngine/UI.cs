// Stand-in for the Unity engine (not Unity's code): the UI widgets, events, event system and scene
// loading the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> calls = new List<Action>();
        public void AddListener(Action call) => calls.Add(call);
        public void Invoke() { foreach (Action call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> calls = new List<Action<T>>();
        public void AddListener(Action<T> call) => calls.Add(call);
        public void Invoke(T value) { foreach (Action<T> call in calls.ToArray()) call(value); }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        /// <summary>
        /// Where the object's transform is not a RectTransform, this stub calls
        /// AddComponent&lt;RectTransform&gt;(). In Unity, Image requires a RectTransform, so
        /// rectTransform is always the object's own transform.
        /// </summary>
        public RectTransform rectTransform => transform as RectTransform ?? gameObject.AddComponent<RectTransform>();
    }

    public class Slider : MonoBehaviour
    {
        public float minValue, maxValue = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        float current;

        /// <summary>Kept between minValue and maxValue; onValueChanged fires only when it changes.</summary>
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public Animator animator => GetComponent<Animator>();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current => Object.FindObjectOfType<EventSystem>();
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Loads happen at the end of the frame; an async load waits until its activation is allowed.</summary>
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation(sceneName);
            Engine.asyncOps.Add(op);
            return op;
        }

        public static void LoadScene(string sceneName) => Engine.pendingLoad = sceneName;
    }
}
