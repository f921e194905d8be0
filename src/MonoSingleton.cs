using UnityEngine;

/// <summary>
/// Singleton component: Instance finds or creates the object "Singleton of T", kept across scene
/// loads, and the T on it.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T mInstance = null;

    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                string name = "Singleton of " + typeof(T).Name;
                GameObject go = GameObject.Find(name);
                if (go == null)
                {
                    go = new GameObject(name);
                    DontDestroyOnLoad(go);
                }
                mInstance = go.GetComponent<T>();
                if (mInstance == null)
                    mInstance = go.AddComponent<T>();
            }
            return mInstance;
        }
    }
}
