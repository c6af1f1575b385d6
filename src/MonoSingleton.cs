using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T s_Instance;

    //Check to see if we're about to be destroyed.
    private static bool s_IsDestroyed = false;

    public static T Instance
    {
        get
        {
            // Once the application quits this returns null for good, so callers during
            // shutdown must handle null instead of spawning a new object.
            if (s_IsDestroyed)
            {
                return null;
            }

            if (s_Instance == null)
            {
                // Prefers an instance already in the scene; only if none exists is a persistent
                // object created, which survives scene loads.
                s_Instance = FindObjectOfType(typeof(T)) as T;
                if (s_Instance == null)
                {
                    GameObject singleton = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(singleton);
                    s_Instance = singleton.AddComponent(typeof(T)) as T;
                }

            }

            return s_Instance;
        }
    }



    // Only the registered instance clears the reference: a destroyed duplicate leaves the live
    // one alone, and after the live one goes the next caller finds or makes another.
    protected virtual void OnDestroy()
    {
        if (s_Instance != this)
            return;
        if (s_Instance)
            Destroy(s_Instance);
        s_Instance = null;
    }

    protected virtual void OnApplicationQuit()
    {
        s_IsDestroyed = true;
    }

}
