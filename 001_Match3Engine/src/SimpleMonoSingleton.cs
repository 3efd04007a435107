/*
 * Gives each T one lazily made component: the first read of Instance creates a GameObject named
 * after T, adds a T to it and caches that T statically.
 */
using UnityEngine;

public class SimpleMonoSingleton<T> : MonoBehaviour where T : MonoBehaviour {

    private static T _instance;

    public static T Instance {get {

            if(_instance != null)
                return _instance;
            GameObject gm = new GameObject(typeof(T).Name);
            T t = gm.AddComponent<T>();
            _instance = t;
            return _instance;
        }
    }
}
