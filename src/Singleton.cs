using UnityEngine;

/// <summary>
/// MonoBehaviour singleton: the object of type T in the scene, or a new one kept across scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour, ISingletonMonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<T>();
                if (!_instance)
                {
                    GameObject singleton = new GameObject(typeof(T).Name);
                    _instance = singleton.AddComponent<T>();
                    DontDestroyOnLoad(singleton);
                }
            }
            return _instance;
        }
    }

    public bool isSingletonObject
    {
        get { return ReferenceEquals(_instance, this); }
    }
}
