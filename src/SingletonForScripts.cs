using UnityEngine;

/// <summary>
/// Base for a script of which the scene holds one; Instance finds it.
/// </summary>
public class SingletonForScripts<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            // Found again once the cached one is destroyed, as when a new scene loads.
            if (!instance)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
}
