using UnityEngine;

/// <summary>
/// One live component of type T. Instance finds it, or makes it on a new object; a later copy
/// destroys itself, and the first is kept across scene loads.
/// </summary>
public class SingletonComponent<T> : MonoBehaviour
{
    private static SingletonComponent<T> instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SingletonComponent<T>>();
            }
            if (instance == null)
            {
                instance = (SingletonComponent<T>)new GameObject(typeof(T).Name).AddComponent(typeof(T));
            }
            return (T)(object)instance;
        }
    }

    protected virtual void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
