/*
 * Resolves Instance in three steps, stopping at the first that yields a component: the cached or
 * any scene object of type T, then a copy of the Resources prefab named after T, then a new empty
 * GameObject with T added.
 */
using UnityEngine;

//Like MonoSingleton, but when no instance is alive it first makes one from the prefab Resources/<type name>
public class PrefabMonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;

    public static T Instance
    {
        get
        {
            // Unity's == treats a destroyed object as null, so a destroyed instance is looked up
            // again.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
            }

            if (_instance == null)
            {
                GameObject prefab = Resources.Load<GameObject>(typeof(T).Name);
                if (prefab != null)
                {
                    GameObject instance = Instantiate(prefab);
                    instance.name = typeof(T).Name;
                    _instance = instance.GetComponent<T>();
                }
            }

            if (_instance == null)
            {
                GameObject instance = new GameObject();
                _instance = instance.AddComponent<T>();
                instance.name = "[Singleton]  " + typeof(T).ToString();
            }

            return _instance;
        }
    }
}
